/*
 * A floating "+score" label that rises by yIncrease and fades by colourDecrease on each unpaused
 * frame, destroying itself once lifespan frames have passed.
 */
using UnityEngine;

public class ScoreText : MonoBehaviour {
	public float lifespan = 60;
	public float colourDecrease = 0.01f;
	public float yIncrease = 0.001f;

	public int score = 10;

	// Use this for initialization
	void Start () {
		guiText.text = "+" + score;
		guiText.fontSize = GameManager.instance.fontSize;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.instance.paused)
			return;
		lifespan--;

		// With the defaults of 60 and 0.01, alpha has dropped by about 0.6 by the time the object
		// is destroyed.
		if( lifespan < 0)
			Destroy (gameObject);

		transform.position = new Vector3(transform.position.x,transform.position.y+yIncrease,0);

		Color alphaColour = guiText.color;

		alphaColour.a -= colourDecrease;

		guiText.color = alphaColour;
	}
}
