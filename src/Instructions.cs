using UnityEngine;

public class Instructions : MonoBehaviour {
	
	public GUIStyle instructionsStyle;
	
	/// <summary>
	/// Page index, kept within 0..instructions.Length-1 by only showing the Next and Prev buttons
	/// when a move is possible.
	/// </summary>
	private int page; //Which instruction sheed
	public Texture2D[] instructions; //Information on how to play.
	
	public AudioClip btnSound; //The sound played when a button is pressed.
	private bool muted; //If music is off.
	
	// Use this for initialization
	void Start () {
		page=0;
		// Read once at start, so a mute change made elsewhere takes effect only the next time this
		// scene loads.
		muted=GameObject.Find("GameSettings").GetComponent<GameSettings>().muteMusic;
		instructionsStyle.fontSize=Screen.width/20;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	Rect RectToScreen(float x,float y,float sX,float sY){ //Cleans up the UI drawing code.
		return new Rect(x*Screen.width,y*Screen.height,sX*Screen.width,sY*Screen.height);
	}
	
	void OnGUI(){//Draws the instructions sheet and buttons.
		
		GUI.DrawTexture(RectToScreen(0,0,1,1),instructions[page]);
		
		if(GUI.Button(RectToScreen(0.4f,0.9f,0.2f,0.1f),"Menu",instructionsStyle)){
			if(!muted){
				audio.PlayOneShot(btnSound);
			}
			Application.LoadLevel("MainMenu");
		}
		
		// The button is only drawn when the condition before it is true, so Next does not appear
		// on the last page and Prev does not appear on the first.
		if(page<instructions.Length-1&&GUI.Button(RectToScreen(0.8f,0.9f,0.2f,0.1f),"Next",instructionsStyle)){
			if(!muted){
				audio.PlayOneShot(btnSound);
			}
			page++;
		}
		
		if(page>0&&GUI.Button(RectToScreen(0,0.9f,0.2f,0.1f),"Prev",instructionsStyle)){
			if(!muted){
				audio.PlayOneShot(btnSound);
			}
			page--;
		}	
		
	}
}
