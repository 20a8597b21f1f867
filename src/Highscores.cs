using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Highscores : MonoBehaviour {
	struct Score{
		public string name;
		public int score;
	}
	
	public GUIStyle scoresGUI,buttonGUI;
	
	private bool keyboardOn=false;
	private bool saveScores=false;
	private bool checkReset=false;
	
	private Vector3 screenScale;
	private int lastScreenWidth;
	
	private bool fromGame; //If from the game, a retry button appears.
	public Texture2D menuBtn; //normally used to change the size of buttons on different devices.
	
	private TouchScreenKeyboard keyboard;
	
	private Score newPlayer;
	/// <summary>
	/// Kept sorted in ascending order: index 0 is the lowest score, which a new score must beat to
	/// enter the list, and index 9 is the top score.
	/// </summary>
	private List<Score> highscores; //list of game's highscores.
	private int maxScores=10;
	// Use this for initialization
	void Start () {
		scoresGUI.fontSize=Screen.width/20;
		buttonGUI.fontSize=Screen.width/20;
		highscores = new List<Score>();
		
		screenScale = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height));
		screenScale*=2; //The UI seems to be a weird scale
		lastScreenWidth=Screen.width;

		Vector3 size = transform.FindChild("Sky").GetComponent<SpriteRenderer>().bounds.size;
		transform.FindChild("Sky").localScale=new Vector3(screenScale.x/size.x,screenScale.y/size.y,0);
		
		fromGame=GameObject.Find("GameSettings").GetComponent<GameSettings>().fromGame;
		
		LoadScores();
		AddScore();
	}
	
	// Update is called once per frame
	void Update () {
		if(lastScreenWidth!=Screen.width){
			lastScreenWidth=Screen.width;
			scoresGUI.fontSize=Screen.width/20;
			buttonGUI.fontSize=Screen.width/20;
			
			screenScale = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height));
			screenScale*=2;
			Vector3 size = transform.FindChild("Sky").GetComponent<SpriteRenderer>().bounds.size;
			transform.FindChild("Sky").localScale=new Vector3(screenScale.x/size.x,screenScale.y/size.y,0);
		
			
		}
		
		if(keyboardOn){ //If touchscreen keyboard is active (Android), add the new highscore once entered.
			// Names are cut to 20 characters while they are being typed.
			if(keyboard.text.Length>20){
				keyboard.text=keyboard.text.Substring(0,20);
			}
			if(keyboard.done){
				newPlayer.name=keyboard.text;
				
				// The new entry replaces the lowest score, and sorting then moves it into its
				// place in the list.
				highscores[0]=newPlayer;
				keyboardOn=false;
				SortScores();
				saveScores=true;
			}
		}
	}
	
	void AddScore(){ //Attempt to store a score.
		
		GameSettings settings=GameObject.Find("GameSettings").GetComponent<GameSettings>();
		if(settings==null){
			return;
		}
		
		if(settings.debugging){
			return;
		}
		
		int score = settings.newScore; //Receieve the new score from the previous scene (if played a game)
		// Cleared so that returning to this scene without playing again does not submit the same
		// score twice.
		settings.newScore = 0; //reset it.
		
		// Relies on LoadScores having filled all 10 slots and on the list being sorted in
		// ascending order.
		if(score>highscores[0].score){ //Check if it's better than the bottom of the top 10 scores, replacing it.
			newPlayer.score=score;
			saveScores=true;
			if(Application.platform == RuntimePlatform.Android){
				keyboard=TouchScreenKeyboard.Open("Name",TouchScreenKeyboardType.Default,false,false,false);
				keyboardOn=true;
			}else{
				newPlayer.name="Gary2"; //This is just here for pc debugging.
				highscores[0]=newPlayer;
				SortScores();
				saveScores=true;
			}
			
		}
	}
	
	void LoadScores(){ //Loads the current highscores.
		
		highscores=new List<Score>();
		for(int i=0;i<maxScores;i++){
			Score newScore;
			if(PlayerPrefs.HasKey("Name"+i)){
				newScore.name=PlayerPrefs.GetString("Name"+i);
				newScore.score=PlayerPrefs.GetInt("Score"+i);
			}else{
				newScore.name="Gary";
				// Default list when nothing is saved: 100 to 1000 in steps of 100.
				newScore.score=100+100*i;
			}
			highscores.Add(newScore);
		}
	}
	
	void SaveScores(){ //Saves the stored highscores.
		for(int i=0;i<maxScores;i++){
			PlayerPrefs.SetInt("Score"+i,highscores[i].score);
			PlayerPrefs.SetString("Name"+i,highscores[i].name);
		}
	}
	
	void SortScores(){
		highscores = highscores.OrderBy(x=>x.score).ToList();
	}
	
	Rect RectToScreen(float x,float y,float sX,float sY){ //Cleans up the UI drawing.
		return new Rect(x*Screen.width,y*Screen.height,sX*Screen.width,sY*Screen.height);
	}
	
	void ResetScores(){ //Wipes the highscore list.
		
		if(!checkReset){ //Asks again to make sure you want to wipe it.
			return;
		}
		
		// DeleteAll also removes every other PlayerPrefs key, not only the highscores.
		PlayerPrefs.DeleteAll(); //wipes any highscores and resets it to the starting list.
		LoadScores();
		SaveScores();
		checkReset=false;
	}
	
	void OnGUI(){
		if(keyboardOn){ //Score information for the touchscreen keyboard.
			GUI.Label(RectToScreen(0.4f,0.4f,0.2f,0.2f),"Enter Name\nScore: "+newPlayer.score,scoresGUI);
		}else{
			if(checkReset){ //Asks user if they want to wipe the highscores.
				GUI.Label(RectToScreen(0.3f,0.3f,0.4f,0.2f),"Are you sure you want\nto reset all your scores?",scoresGUI);
				if(GUI.Button(RectToScreen(0.3f,0.6f,0.1f,0.1f),"Yes",buttonGUI)){
					ResetScores();
				}
				if(GUI.Button(RectToScreen(0.6f,0.6f,0.1f,0.1f),"No",buttonGUI)){
					checkReset=false;
				}
				return;
			}
			
			//Main Menu button.
			if(GUI.Button(RectToScreen(0,0,0.15f,0.2f),"Main\nMenu",buttonGUI)){
				
				if(saveScores){
					SaveScores();
				}
				Application.LoadLevel("MainMenu");
				
			}
			
			//Retry button, shown if the game was played.
			if(fromGame){
				if(GUI.Button(RectToScreen(0,0.2f,0.15f,0.2f),"Retry",buttonGUI)){
					if(saveScores){
						SaveScores();
					}
					Application.LoadLevel("Game");
					
				}
			}
			
			//Resets highscores button.
			if(GUI.Button(RectToScreen(0,0.9f,0.15f,0.1f),"Reset",buttonGUI)){
				checkReset=true;
			}
			
			for (int i=0;i<maxScores;i++){
				 //Displays the top 10 scores.
				GUI.Label(RectToScreen(0.35f,0.9f-(0.1f*i),0.2f,0.07f),highscores[i].name,scoresGUI);
				GUI.Label(RectToScreen(0.7f,0.9f-(0.1f*i),0.2f,0.07f),highscores[i].score.ToString(),scoresGUI);
			}
		}
			
	}
	
    /// <summary>
    /// Orders scores by the score value only.
    /// </summary>
    class ScoreComparer : IComparer<Score>{//Comparer used to sort the highscores.
        
        public int Compare(Score x, Score y){
            if (x.score > y.score){
                return 1;
            }
            return -1;
        }            
    }
	
	
	private static int CompareScores(Score a,Score b){
		if(a.score < b.score){
			return 1;
		}
		return -1;
	}
	
}
