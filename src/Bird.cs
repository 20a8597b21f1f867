using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Player bird driven by frame-counted timers rather than seconds; the frame rate is capped at 30
/// elsewhere, so the counts below are frame counts.
/// </summary>
public class Bird : MonoBehaviour {
	
	public int maxPoops = 5; //How many times a bird can poo.
	public int poopCount; //The total amount of poops the bird has left.
	public float massInc = 0.15f; //How much the bird gets heavier with each poopy burden.
	
	private int chirpDelay = 100; //How long between chirps for the blackbird.
	private int chirpCount; //Timer for chirping.
	public int poopCooldown = 10; //How long between poops.
	private int poopDelay; //Timer for pooping.
	
	public int flapForce=100; //Multiplier for force up after flapping.
	public int horizSpeed=50; //Multiplier for horiztonal force
	public int poopForce=100; //Multiplier for drop speed when pooing.
	
	public GameObject poop;
	public GameObject splat;
	public AudioClip[] poopSounds;
	public AudioClip deathSound,eatSound,flapSound;
	public List<AudioClip> chirpList;

	public bool debugging=false;
	
	private float baseMass;
	private Animator animator;

	private bool tutorialHit=false;
	private int tutorialTimer;
	
	// Use this for initialization
	void Start () {
		animator=GetComponent<Animator>();
		baseMass=rigidbody2D.mass;
		chirpCount= Random.Range(chirpDelay/2,chirpDelay);
	}
	
	// Update is called once per frame
	void Update () {
		UpdateState();
		UpdateChirp();
		
		if(GameManager.instance.paused || GameManager.instance.gameOver){
			return;
		}
		
		TakeInput();
	}
	
	void UpdateChirp(){
		
		if(GameManager.instance.gameOver || GameManager.instance.paused || GameManager.instance.muteMusic){
			return;
		}
		
		
		// Counts down once per unpaused, unmuted frame; the next delay is a random value in
		// [chirpDelay/2, chirpDelay), e.g. 50 to 99 frames at the start.
		chirpCount--;
		if(chirpCount>0){
			return;
		}
		chirpCount= Random.Range(chirpDelay/2,chirpDelay);
		
		//Play random chirp, while removing it and replacing it with another one.
		int rand = Random.Range(0,chirpList.Count/2);
		AudioClip clip = chirpList[rand];
		chirpList.RemoveAt(rand);
		audio.PlayOneShot(clip);
		chirpList.Add(clip);

	}
	
	void TakeInput(){
		
		if(GameManager.instance.paused){
			return;
		}
		
		if(Application.platform == RuntimePlatform.Android){
			if(Input.touchCount==0 || Input.GetTouch(0).phase != TouchPhase.Began){
				return;
			}
			
			
			// Touches on the lower half drop a poop and touches on the upper half flap; the
			// bottom-right corner (lowest 10% of height, rightmost 10% of width) is skipped
			// because the pause button sits there.
			if(Input.GetTouch(0).position.y < Screen.height*0.5f){
				if(Input.GetTouch(0).position.y <= Screen.height*0.1f){
					if(Input.GetTouch(0).position.x >= Screen.width*0.9f){
						return;
					}
				}
				Poo();
			}else{
				Flap();
				// Horizontal push is proportional to the screen-pixel distance between the touch
				// and the bird, divided by 40; a touch 200 px to the right gives Move(5).
				Move((Input.GetTouch(0).position.x-Camera.main.WorldToScreenPoint(transform.position).x)/40);
			}
		}else{
		
			if(Input.GetButtonDown("Flap")){
				Flap();
			}
			
			if(Input.GetButtonDown("Poop")){
				Poo();
			}
			
			if(Input.GetButton("Horizontal")){
				Move(Input.GetAxis("Horizontal"));
			}
		}
		
	}
	
	//Currently not used.
	void TouchInput(){
		
		if(Input.GetTouch(0).phase == TouchPhase.Began){
			return;
		
		}
		
	}
	

	//Resets the eat bool for the animator controller.
	void LateUpdate(){
		// Eat is only meant to stay true for one frame, so the animator sees it in the same frame
		// EatFly set it.
		animator.SetBool("Eat",false);
		
		if(tutorialHit){
			// Counts down the red tint from OnTriggerStay2D; the tint is refreshed to 3 each frame
			// of contact and returns to white three frames after contact ends.
			tutorialTimer--;
			if(tutorialTimer<=0){
				tutorialHit=false;
				ChangeSpriteColour(Color.white);
			}
		}
		
	}
	
	
	void UpdateState(){
		// Flap is cleared at the start of each frame, so it stays true only for the frame in which
		// Flap() set it.
		animator.SetBool("Flap",false);
		
		if(poopDelay>0){
			poopDelay--;
		}
		
		// Sleeping the rigidbody freezes the bird in the air while paused; without this, gravity
		// would keep acting during the pause.
		if(GameManager.instance.paused){//If paused, sleep physics and pause animations.
			if(!rigidbody2D.IsSleeping()){
				rigidbody2D.Sleep();
			}
			
			if(animator.enabled){
				animator.enabled=false;
			}
		}else{
			if(rigidbody2D.IsSleeping()){
				rigidbody2D.WakeUp();
			}
			
			if(!animator.enabled){
				animator.enabled=true;
			}
		}
		
	}
	
	//Adds vertical force, basically.
	void Flap(){
		rigidbody2D.AddForce(Vector2.up*flapForce);
		animator.SetBool("Flap",true);
		if(!GameManager.instance.muteMusic){
			audio.PlayOneShot(flapSound);
		}
	}
	
	void Poo(){
		
		//If out of shit, or the last poop was too recent, then you can't poo.
		if(poopCount<=0 || poopDelay>0){
			return;
		}
		
		//Creates a new poop game object, just under the bird.
		GameObject newPoop = (GameObject)Instantiate(poop, transform.FindChild("PoopPos").position, Quaternion.identity);
		newPoop.rigidbody2D.AddForce(Vector3.down*poopForce);
		poopCount--;
		poopDelay = poopCooldown;
		// Each poop held adds 0.1 to the body's vertical scale; this mirrors the increase in
		// EatFly and keeps the sprite height in step with poopCount.
		transform.FindChild("Body").localScale -= Vector3.up*0.1f;

		//If you're in the tutorial, then update the flies count.
		if(GameManager.instance.practice){
			GameManager.instance.SetPracticeFlies(poopCount);
		}
		
		//Increases weight of character as they poop more.
		rigidbody2D.mass=baseMass+poopCount*massInc; 
	
		if(!GameManager.instance.muteMusic){
			audio.PlayOneShot(poopSounds[Random.Range(0,poopSounds.Length)]);
		}
	}

	void OnTriggerEnter2D(Collider2D other){//Either eat a fly, or do a action with an object.
		
		if(other.tag=="Fly"){
			EatFly();
			Destroy(other.gameObject);
		}	
		
		// In hard mode, touching a House kills the bird and the other hazard checks are skipped.
		if(GameManager.instance.hardMode&&other.tag=="House"){//Crappy easter egg, for if you want the game to be really hard.
			Death();
		}else{
			
			if(other.tag=="TargetScenery" && other.GetComponent<Target>().collideable){
				Death();
			}
			
			if(other.tag=="Bee" || other.tag=="Pedestrian"||other.tag=="StreetLevel"||other.tag=="Post"){
				Death();
			}
		}
		
	}
	
	void OnTriggerStay2D(Collider2D other){//Used for tutorial obstacle collision
		if(!GameManager.instance.practice){
			return;
		}
		
		if(other.tag=="TargetScenery" && other.GetComponent<Target>().collideable){
			ChangeSpriteColour(new Color(1f,0.4f,0.4f));
			tutorialHit=true;
			tutorialTimer=3;
		}else{
			if(other.tag=="Bee"||other.tag=="Pedestrian"||other.tag=="StreetLevel"||other.tag=="Post"){
				ChangeSpriteColour(new Color(1f,0.4f,0.4f));
				tutorialHit=true;
				tutorialTimer=3;
			}	
		}
		
	}
	
	//Move bird horizontally
	void Move(float amount){ 

		rigidbody2D.AddForce(amount*horizSpeed*Vector2.right);
		
	}
	
	void EatFly(){
		if(!GameManager.instance.muteMusic){
			audio.PlayOneShot(eatSound);
		}
		
		GameManager.instance.IncreaseSpeed();
		
		//Increases the rate in which the blackbird chirps
		if(!GameManager.instance.muteMusic && chirpDelay>25){
			chirpDelay-=2;
		}
		
		// Past the cap a fly scores 10 points (before the multiplier) instead of adding a poop,
		// and does not change mass or size.
		if(poopCount>=maxPoops){//If at the maximun shit capacity, you gain points instead
			GameManager.instance.IncreaseScore(10,transform.FindChild("Head").position);
			return;
		}
		poopCount++;
		transform.FindChild("Body").localScale+= Vector3.up*0.1f;//Adds a smol amount of height to the character sprite to indicate more poops.

		//increases weight to add force when falling
		rigidbody2D.mass=baseMass+poopCount*massInc;
		animator.SetBool("Eat",true);
		
		//tutorial flies count
		if(GameManager.instance.practice){
			GameManager.instance.SetPracticeFlies(poopCount);
		}
	}
	
	//Used for the tutorial.  Changes colour of character sprites to red to indicate a hit.
	void ChangeSpriteColour(Color colour){
		foreach(Transform child in transform){
			if(child.GetComponent<SpriteRenderer>()!=null){
				child.GetComponent<SpriteRenderer>().color = colour;
			}
		}
	}
	
	void Death(){
		
		//Sets the game to game over gamestate.
		if(!GameManager.instance.GameOver() || GameManager.instance.practice){
			return;
		}
		
		if(!GameManager.instance.muteMusic){
			audio.PlayOneShot(deathSound);
		}
		
	}
}
