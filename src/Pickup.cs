/*
 * Shows the PracticeWords child only in practice mode, freezes its Animator while the game is
 * paused, and destroys the object when it leaves a trigger tagged CleanUp.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		if(GameManager.instance.practice){
			transform.FindChild("PracticeWords").GetComponent<SpriteRenderer>().enabled = true;
		}
		else{
			transform.FindChild("PracticeWords").GetComponent<SpriteRenderer>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		UpdateState();
	}

	void UpdateState(){
		if(GameManager.instance.paused){
			// The enabled checks mean the Animator is written only when the pause state changes.
			if(animator.enabled){
				animator.enabled = false;
			}
		}
		else{
			if(!animator.enabled){
				animator.enabled = true;
			}
		}
	}

	void OnTriggerExit2D (Collider2D other){
		if(other.tag == "CleanUp"){
			Destroy(gameObject);
		}
	}
}
