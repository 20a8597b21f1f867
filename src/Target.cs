/*
 * Scenery that can be splatted once: HitTarget reveals Splat-tagged children and returns 50 the
 * first time and 0 afterwards, until Reset clears the hit flag and hides the splats.
 * ChangeSpriteLayer moves the target and its children to a sorting layer, so the street can draw
 * it in front of or behind other rows.
 */
using UnityEngine;

public class Target : Scenery {
	private bool hit;
	private int score = 50;
	public bool collideable = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public int HitTarget(){
		if(hit){
			return 0;
		}
		else{
			foreach(Transform child in transform){
				if(child.tag == "Splat")
					child.GetComponent<SpriteRenderer>().enabled = true;
			}
			hit = true;
			return score;
		}
	}

	public bool GetIfHit(){
		return hit;
	}

	public void ChangeSpriteLayer(string layerName){
		GetComponent<SpriteRenderer>().sortingLayerName = layerName;
		foreach(Transform child in transform){
			// Each child is expected to have a SpriteRenderer here.
			child.GetComponent<SpriteRenderer>().sortingLayerName = layerName;
		}
	}

	public override void Reset(){
		hit = false;

		foreach(Transform child in transform){
			if(child.tag == "Splat")
				child.GetComponent<SpriteRenderer>().enabled = false;
		}
	}
}
