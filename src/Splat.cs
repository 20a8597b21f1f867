/*
 * A splat effect parented under StreetManager so it scrolls with the street. It plays a random
 * clip unless muted and destroys itself duration seconds after a coroutine starts.
 */
using UnityEngine;
using System.Collections;

public class Splat : MonoBehaviour {

	public float duration;

	public AudioClip[] splatSFX;
	// Use this for initialization
	void Start () {
		transform.parent = GameObject.Find("StreetManager").transform;

		if(!GameManager.instance.muteMusic)
			audio.PlayOneShot(splatSFX[Random.Range(0,splatSFX.Length)]);
	}
	
	// Update is called once per frame
	void Update () {
		if(!GameManager.instance.paused)
		     transform.Translate(Vector3.left * GameManager.instance.speed);

		// A new coroutine starts every frame, and the earliest one to finish destroys the object.
		StartCoroutine(KillOnAnimationEnd());
	}
	
	private IEnumerator KillOnAnimationEnd(){
		yield return new WaitForSeconds(duration);
		Destroy (gameObject);			
	}
}
