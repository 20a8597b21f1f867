using UnityEngine;

//Used to store the new score as well as the music setting so that GameManager doesn't get destroyed either.
public class GameSettings : MonoBehaviour {
	public bool debugging=false;
	
	public int newScore=0;
	public bool muteMusic=false;
	public bool fromGame=false;
	public bool tutorial=false;
	
	public Texture2D[] gameSprites;
	public AudioClip[] gameSFX;
	
	// Use this for initialization
	void Start () {
		// Kept across scene loads; if a copy already exists because this scene was loaded again,
		// the new copy destroys itself so only one instance holds the settings.
		DontDestroyOnLoad(gameObject);
		
		if(FindObjectsOfType(GetType()).Length>1){
			Destroy(gameObject);
		}
		
		// Gameplay timers count frames, so the frame cap also sets their real-time length.
		Application.targetFrameRate = 30;
	}
	
	void Update(){
		
		//Sets the game's start states, to a main menu by default.
		if(Application.loadedLevelName=="Loading"){
			Application.LoadLevel("MainMenu");
		}
	}
	
	public void Destroy(){
		Destroy(gameObject);
	}
}
