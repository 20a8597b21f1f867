/*
 * Draws the title menu with immediate-mode GUI, sizing every rectangle as a fraction of the screen
 * and rescaling the font and the sky sprite whenever the screen width changes. Button choices
 * write flags on the GameSettings object found by name, then load a scene or quit. Start and
 * SetupScreen need a GameSettings object, a child named Sky with a SpriteRenderer, and a main
 * camera.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public Texture2D title;
	public Texture2D loadingImg;
	public GUIStyle menuStyle;
	/// <summary>
	/// Set by the two game buttons; the next OnGUI pass draws the loading image and then loads the
	/// Game scene.
	/// </summary>
	private bool loadGame = false;

	public AudioClip clickSFX;
	public AudioClip introSFX;
	private bool muted;

	/// <summary>
	/// Update compares this with the current width each frame, so SetupScreen runs again only after
	/// the width changes.
	/// </summary>
	private int lastScreenWidth = Screen.width;

	// Use this for initialization
	void Start () {
		SetupScreen();
		muted = GameObject.Find("GameSettings").GetComponent<GameSettings>().muteMusic;
	}
	
	// Update is called once per frame
	void Update () {
		if(Screen.width != lastScreenWidth){
			SetupScreen();	
		}
	}

	void SetupScreen(){
		// The font scales with width; for example, an 800-pixel-wide screen gives a 40-point font.
		menuStyle.fontSize = Screen.width /20;

		lastScreenWidth = Screen.width;
		//make sky fit screen
		Vector3 skyScreenScale = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height));
		// Doubling the top-right corner's world position gives the full visible width and height
		// when the camera sits at the origin.
		skyScreenScale *= 2;

		Vector3 skySize = transform.FindChild("Sky").GetComponent<SpriteRenderer>().bounds.size;
		transform.FindChild("Sky").localScale = new Vector3(skyScreenScale.x/skySize.x,skyScreenScale.y/skySize.y,0);
	}

	/// <summary>
	/// Takes fractions of the screen, so (0.1, 0.05, 0.8, 0.3) on an 800x600 screen gives a rect at
	/// (80, 30) sized 640x180.
	/// </summary>
	Rect RectToScreen(float x, float y, float sX, float sY){
		return new Rect (x*Screen.width,y*Screen.height,sX*Screen.width,sY*Screen.height);
	}

	void OnGUI(){
		if (loadGame) {
			GUI.DrawTexture(RectToScreen (0.3f, 0.35f, 0.4f, 0.3f), loadingImg);
			Application.LoadLevel("Game");
		}
		else {
			GUI.DrawTexture(RectToScreen (0.1f, 0.05f, 0.8f, 0.3f), title);

			if (GUI.Button (RectToScreen (0.1f, 0.4f, 0.2f, 0.2f), "Practice\n Game", menuStyle)) {
				if(!muted)
					audio.PlayOneShot(clickSFX);

				GameObject.Find("GameSettings").GetComponent<GameSettings>().tutorial = true;
				loadGame = true;
				// Returning ends this OnGUI pass, so no other button is handled in the same event.
				return;
			}

			if (GUI.Button (RectToScreen (0.4f, 0.4f, 0.2f, 0.2f), " New\n Game", menuStyle)) {
				if(!muted)
					audio.PlayOneShot(clickSFX);

				GameObject.Find("GameSettings").GetComponent<GameSettings>().tutorial = false;
				loadGame = true;
				return;
			}

			if (GUI.Button (RectToScreen (0.7f, 0.4f, 0.2f, 0.2f), " High\nScores", menuStyle)) {
				if(!muted)
					audio.PlayOneShot(clickSFX);

				GameObject.Find("GameSettings").GetComponent<GameSettings>().fromGame = false;
				Application.LoadLevel ("Highscores");
				return;
			}

			if (GUI.Button (RectToScreen (0.25f, 0.65f, 0.2f, 0.2f), "Rules", menuStyle)) {
				if(!muted)
					audio.PlayOneShot(clickSFX);

				Application.LoadLevel ("Instructions");
				return;
			}

			if (GUI.Button (RectToScreen (0.55f, 0.65f, 0.2f, 0.2f), "Quit", menuStyle)) {
				if(!muted)
					audio.PlayOneShot(clickSFX);

				Application.Quit ();
			}

			// The label names the action the button will take, not the current state.
			string muteText = " Mute";

			if(muted){
				muteText = "UnMute";
			}
			if (GUI.Button (RectToScreen (0, 0.85f, 0.175f, 0.15f), muteText, menuStyle)) {
				muted = !muted;
				GameObject.Find("GameSettings").GetComponent<GameSettings>().muteMusic = muted;
			}
		}
	}
}
