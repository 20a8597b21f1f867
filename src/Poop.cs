/*
 * A dropped projectile that parents itself under Poops and freezes its Rigidbody2D while the game
 * is paused. On reaching a target or the street level it spawns a splat and destroys itself,
 * scoring only for a target not yet hit.
 */
using UnityEngine;

public class Poop : MonoBehaviour {

	public GameObject splat;

	private Vector2 momentum;
	private bool paused;

	// Use this for initialization
	void Start () {
		transform.parent = GameObject.Find("Poops").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Update polls for whichever transition is possible: while running it checks for a pause,
		// while paused it checks for a resume.
		if(!paused)
			Pause ();
		else
			Resume ();
	}

	void Pause(){
		if(GameManager.instance.paused == false)
			return;

		paused = true;
		// Velocity is stored before Sleep so Resume can restore it.
		momentum = rigidbody2D.velocity;
		rigidbody2D.Sleep();
	}

	void Resume(){
		if(GameManager.instance.paused == true)
			return;

		paused = false;
		rigidbody2D.WakeUp();
		rigidbody2D.velocity = momentum;
	}

	public void Hit(){
		Instantiate (splat, transform.position,Quaternion.identity);

		Destroy(gameObject);
	}

	void OnTriggerEnter2D (Collider2D other){
		if(other.tag == "TargetScenery"){
			// A target already hit is passed through without splatting.
			if(other.GetComponent<Target>().GetIfHit())
				return;

			int amount = other.GetComponent<Target>().HitTarget ();

			if(amount > 0)
				GameManager.instance.IncreaseScore(amount, transform.position);

			Hit ();
		}
		if(other.tag == "StreetLevel"){
			Hit ();
		}
	}
}
