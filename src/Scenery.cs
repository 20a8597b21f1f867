/*
 * Base for pooled scrolling objects: Activate and Deactivate switch the collider, sprite, animator
 * and children on and off instead of creating or destroying objects. The spawners read isActive to
 * find free pool entries. Move is ignored while inactive, and leaving a CleanUp trigger returns
 * the object to the pool.
 */
using UnityEngine;

public class Scenery : MonoBehaviour {
	private bool isActive;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerExit2D (Collider2D other){
		if(other.tag == "CleanUp"){
			Deactivate ();
		}
	}

	public void Move(Vector3 amount){
		if(!isActive)
			return;

		transform.Translate(amount);
	}

	public void Activate(Vector3 position){
		// A zero position keeps the current one, so Activate(Vector3.zero) re-enables the object
		// in place.
		if(position != Vector3.zero)
			transform.position = position;

		isActive = true;
		collider2D.enabled = true;
		if(GetComponent<SpriteRenderer>() != null){
			GetComponent<SpriteRenderer>().enabled = true;
		}
		if(GetComponent<Animator>() != null){
			GetComponent<Animator>().enabled = true;
		}


		foreach(Transform child in transform ){

			if(child.tag == "TargetScenery"){
				child.GetComponent<Target>().Reset();
			}

			// Splat children stay hidden here; Target shows them only when hit.
			if(child.tag != "Splat"){
				if(child.GetComponent<SpriteRenderer>() != null)
					child.GetComponent<SpriteRenderer>().enabled = true;
				if(child.GetComponent<Collider2D>() != null)
					child.GetComponent<Collider2D>().enabled = true;
			}
		}
	}

	public void Deactivate(){
		isActive = false;
		collider2D.enabled = false;
		if(GetComponent<SpriteRenderer>() != null){
			GetComponent<SpriteRenderer>().enabled = false;
		}
		if(GetComponent<Animator>() != null){
			GetComponent<Animator>().enabled = false;
		}

		foreach(Transform child in transform ){

			if(child.tag == "TargetScenery"){
				// Child targets are activated at their current position, and only their sprite is
				// then hidden below.
				child.GetComponent<Target>().Activate(Vector3.zero);
			}

			if(child.GetComponent<SpriteRenderer>() != null)
				child.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	public bool GetActive(){
		return isActive;
	}

	/// <summary>
	/// Target overrides this to clear its hit state; here it does nothing.
	/// </summary>
	public virtual void Reset(){
	}
}
