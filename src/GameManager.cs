using UnityEngine;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Cached lookup; the first access searches the scene, and later calls reuse the result until
	/// the object is destroyed.
	/// </summary>
	private static GameManager _instance;
	public static GameManager instance{
		get{
			if(_instance==null){
				_instance=FindObjectOfType<GameManager>();
			}
			return _instance;
		}
	}
	
	public float speed=0.6f; //Rate in which the game scrolls.
	private float acceleration = 0.015f; //Increase in scrolling speed every fly eaten.
	
	private float distance;
	private int score;
	
	public bool paused; //If the game is paused.
	public bool gameOver; //If the character is dead.
	public bool hardMode; //Really fuckin' hard mode easter egg.
	public bool muteMusic; //Starts game with music muted if true.
	
	public GUIStyle gameStyle;
	public GameObject scoreText; //UI score indicator when food is eaten.
	private SpriteRenderer darkScreen; //Used to fade the game when the player is paused or the game is over.
	public Vector3 screenScale;
	
	//Instructions dial images
	public Texture2D pausedImg,gameOverImg,practiceOverlay;
	
	private int lastScreenWidth; //Can be used to test when the user changes screen dimensions.
	public int fontSize;
	
	public int multiplierCooldown=20; //Hold on to multiplier before resetting
	private int multiplierCount;
	private int multiplier=1; //How many score increase barriers the player passes.
	
	//Stuff for the tutorial.
	public bool practice; //If the player is currently in the tutorial/practice stage.
	private int practiceFlies=0; //The amount of flies the player has to eat to move on.
	
	//Use this for initialization
	void Start () {
		UpdateScreen();
		LoadSettings();
	}
	
	void LoadSettings(){
		GameSettings settings=FindObjectOfType<GameSettings>();
		if(settings==null){
			return;
		}
		
		muteMusic=settings.muteMusic;
		practice=settings.tutorial;
		
		if(practice){//Stops the Reset button (only in the Highscores scene) being active if the user is in the tutorial stage.
			settings.fromGame=false;
		}else{
			settings.fromGame=true;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButton("Pause") && !paused){
			// Pause is set here and also through the on-screen button; unpausing happens only
			// through the Resume button.
			darkScreen.enabled=true;
			paused=true;
		}
		
		UpdateScreen();
		if(!paused){
			if(darkScreen.enabled){
				darkScreen.enabled=false;
			}
			
			// Distance advances by the current speed each unpaused frame; the display shows
			// distance/10 as metres, so at speed 0.6 and 30 fps that is about 1.8 m per second.
			distance+=speed;
			// The multiplier returns to 1 once multiplierCooldown frames pass without another big
			// score gain.
			if(multiplierCount>0){
				multiplierCount--;
				if(multiplierCount<=0){
					multiplier=1;
				}
			}
			
			
		}
	}
	
	//Scales all the visual shit relative to the user's screen size.
	void UpdateScreen(){
		// Rescaling runs only when the screen width changes, so a change in height alone is not
		// picked up.
		if(Screen.width == lastScreenWidth){
			return;
		}
		
		// The world position of the top-right screen corner, doubled, gives the world width and
		// height of the view, assuming the camera is centred on the origin.
		screenScale = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height));
		screenScale*=2; //The game UI has a weird size
		
		Vector3 size;
		
		//Sets the size of the sky and dark screen sprites.
		size = transform.FindChild("Sky").GetComponent<SpriteRenderer>().bounds.size;
		transform.FindChild("Sky").localScale=new Vector3(screenScale.x/size.x,screenScale.y/size.y,0);
		darkScreen = transform.FindChild("DarkScreen").GetComponent<SpriteRenderer>();
		size = darkScreen.bounds.size;
		transform.FindChild("DarkScreen").localScale=new Vector3(screenScale.x/size.x,screenScale.y/size.y,0);
		
		// Font size is 1/20 of the screen width; e.g. 40 px on an 800 px screen.
		fontSize = Screen.width/20; //Sets the font size of the UI to 1/20th of the width of the screen.
		gameStyle.fontSize=fontSize;
		lastScreenWidth=Screen.width;
		SetLimits();
		
	}
	
	Rect RectToScreen(float x,float y,float sX,float sY){ //To clean up the UI drawing code.
		return new Rect(x*Screen.width,y*Screen.height,sX*Screen.width,sY*Screen.height);
	}
	
	//Shows the user's score and distance during runs.  Also handles multipliers.
	void OnGUI(){//Big function, contains all GUI elements for the game.
		
		//Score in the bottom-left corner.
		GUI.Label(RectToScreen(0,0.9f,0.2f,0.1f),score+"pts",gameStyle);
		
		//Distance in x meters travelled.
		GUI.Label(RectToScreen(0.2f,0.9f,0.2f,0.1f),(distance/10f).ToString("F1")+"m",gameStyle);
		//Multiplier
		GUI.Label(RectToScreen(0.4f,0.9f,0.1f,0.1f),"x"+multiplier,gameStyle);
		
		if(!paused){
			if(GUI.Button(RectToScreen(0.9f,0.85f,0.1f,0.15f),"II",gameStyle)){
				darkScreen.enabled=true;
				paused=true;
			}
			
			if(practice){
				GUI.DrawTexture(RectToScreen(0f,0f,1,1f),practiceOverlay);
				GUI.Label(RectToScreen(0,0,0.2f,0.1f),"Poops: "+practiceFlies,gameStyle);
			}

		}else{
		
			//Quit button
			if(GUI.Button(RectToScreen(0.4f,0.55f,0.2f,0.12f),"Quit",gameStyle)){
				SetScore();
				if(practice){
					Application.LoadLevel("MainMenu");
					return;
				}else{
					Application.LoadLevel("Highscores");
				}
				
			}
			
			//Mute button
			string text=" Mute";
			if(instance.muteMusic){
					text = "UnMute";
			}
			
			if(GUI.Button(RectToScreen(0.825f,0,0.175f,0.15f),text,gameStyle)){
				muteMusic=!muteMusic;
			}
			
			//The menu bit when paused or the game is over, featuring the resume or retry buttons.
			if(!gameOver){
				GUI.DrawTexture(RectToScreen(0.25f,0.05f,0.5f,0.25f),pausedImg);
				if(GUI.Button(RectToScreen(0.4f,0.38f,0.2f,0.12f),"Resume",gameStyle)){
					darkScreen.enabled=false;
					paused=false;
				}
			}else{
				GUI.DrawTexture(RectToScreen(0.1f,0.15f,0.8f,0.25f),gameOverImg);
			}
			
		}
		
		
	}
	//Used for the practice stage.
	public void SetPracticeFlies(int flies){
		practiceFlies=flies;
	}
	
	public void IncreaseSpeed(){//Everytime a fly is eaten, the game speeds up.
		speed+=acceleration;
	}
	
	public void IncreaseScore(int amount,Vector3 position){//Called when food is eaten.
		
		// Any gain above 10 after the multipliers raises the multiplier, so from the second fly at
		// the cap onward the multiplier keeps climbing (10, 20, 30...) while the cooldown keeps
		// getting refreshed.
		amount*=multiplier;//Increases score gain by the multiplier.

		if(hardMode){
			amount*=2;//Double score gain in hard mode
		}
		
		if(amount>10){//If score gain is above a certain amount, the multiplier increases.
			multiplier++;
			multiplierCount=multiplierCooldown;
		}		
		
		score+=amount;
		// Converts a world position into 0..1 viewport-style coordinates for the score popup; e.g.
		// the origin becomes (0.5, 0.5).
		position+=screenScale/2;
		position.x/=screenScale.x;
		position.y/=screenScale.y;
		GameObject newText = (GameObject)Instantiate(scoreText,position,Quaternion.identity);
		newText.GetComponent<ScoreText>().score=amount;
		newText.transform.parent=transform;
	}
	
	void SetLimits(){//Sets the level limits, based on the player's current aspect ratio and screen scale.
		Transform limits = transform.FindChild("LevelLimits");
		
		limits.FindChild("Top").position=new Vector3(0f,screenScale.y/2,0);
		// Bottom and street level sit at 40% of the view height below the centre, leaving the
		// lowest strip of the screen for the UI.
		limits.FindChild("Bottom").position=new Vector3(0f,-screenScale.y*0.4f,0);
		limits.FindChild("Left").position=new Vector3(-screenScale.x/2,0,0);
		limits.FindChild("Right").position=new Vector3(screenScale.x/2,0,0);
		
		limits.FindChild("Top").localScale=new Vector3(screenScale.x,0.1f,0);
		limits.FindChild("Bottom").localScale=new Vector3(screenScale.x,0.1f,0);
		limits.FindChild("Left").localScale=new Vector3(0.1f,screenScale.y,0);
		limits.FindChild("Right").localScale=new Vector3(0.1f,screenScale.y,0);
		
		limits=transform.FindChild("StreetLevel");
		limits.localScale=new Vector3(screenScale.x,0.1f,0);
		limits.position=new Vector3(0f,-screenScale.y*0.4f,0);
		
		limits=transform.FindChild("CleanUp");
		limits.localScale=new Vector3(0.5f,screenScale.y,0);
		// CleanUp sits just past the left edge, at -0.52 of the width, so objects are caught only
		// after they have scrolled off screen.
		limits.position=new Vector3(-screenScale.x*0.52f,0,0);
	}
	
	void OnApplicationPause(bool pauseStatus){//Makes the game pause when the player switches out.
		if(pauseStatus){
			paused=true;
		}
		// Darkening runs even when focus is regained; it is cleared again by Update once the game
		// is unpaused.
		darkScreen.enabled=true;
	}

	public bool GameOver(){//Sets the game to gameOver.
		if(practice){
			return false;
		}
		
		if(gameOver||paused){
			return false;
		}
		
		darkScreen.enabled=true;
		paused = gameOver = true;
		// Distance is added to the score only once, on the first real game over; it is truncated
		// to an int.
		score+=(int) distance;
		return true;
	}
	
	/// <summary>
	/// Passes the score to GameSettings, which is kept across scenes, so that the Highscores scene
	/// can read it.
	/// </summary>
	void SetScore(){//Only called when quitting from the pause menu. 
		if(practice){
			return;
		}
		
		GameSettings settings=FindObjectOfType<GameSettings>();
		if(settings==null){
			return;
		}
		
		settings.newScore = score;
		settings.muteMusic=muteMusic;
	}
}
