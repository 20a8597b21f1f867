//Plays the Unity player's part for the game's scripts: starts at the Loading scene, reads one command a line from
//standard input, turns it into a frame's input, runs frames and prints one line of what the last frame drew.
//--android makes the platform Android. It ends at the end of input or when the game quits.
using System;
using System.Linq;
using UnityEngine;

Host.Start(args.Contains("--android"));
for(string line; !Application.quit && (line = Console.ReadLine()) != null;){
	Console.WriteLine(Host.Run(line));
}

public static class Host {
	const string commands = "commands: flap, poop, pause, left, right, wait N, click TEXT, touch X Y, type TEXT, away, back";

	public static void Start(bool android){
		Scenes.Register();
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Player.Begin("Loading");
	}

	//Runs the frame that takes the command's input and one more, then on while a scene has just loaded.
	public static string Run(string line){
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		int frames = 2;
		AudioSource.played.Clear();
		switch(words[0]){
			case "flap":
			case "poop":
			case "pause":
				Input.buttons[char.ToUpper(words[0][0]) + words[0].Substring(1)] = 1;
				break;
			case "left":
			case "right":
				Input.buttons["Horizontal"] = words[0] == "left" ? -1 : 1;
				break;
			case "wait" when int.TryParse(argument, out frames):
				break;
			case "click" when GUI.buttons.FindIndex(b => Fold(b.text) == Fold(argument)) is int index && index >= 0:
				Rect rect = GUI.buttons[index].rect;
				GUI.click = new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2);
				break;
			case "touch" when argument.Split(' ') is [var x, var y] && int.TryParse(x, out int touchX) && int.TryParse(y, out int touchY):
				Input.touches.Add(new Touch { position = new Vector2(touchX, touchY), phase = TouchPhase.Began });
				//Unity's GUI takes a touch as a click too; GUI rects are top-left based.
				GUI.click = new Vector2(touchX, Screen.height - touchY);
				break;
			case "type" when TouchScreenKeyboard.open != null:
				TouchScreenKeyboard.open.text = argument;
				TouchScreenKeyboard.open.done = true;
				break;
			case "away":
			case "back":
				Player.Broadcast("OnApplicationPause", words[0] == "away");
				break;
			default:
				return commands;
		}
		bool loaded = false;
		for(int frame = 0; (frame < frames || loaded) && !Application.quit; frame++){
			loaded = Player.Frame();
			Input.buttons.Clear();
			Input.touches.Clear();
			GUI.click = null;
		}
		return Application.loadedLevelName + ": " + string.Join(" ", GUI.labels.Select(Fold)
			.Concat(GUI.buttons.Select(b => "[" + Fold(b.text) + "]"))
			.Concat(GUI.textures.Select(texture => "<" + texture + ">"))
			.Concat(UnityEngine.Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>().Where(t => t.text != "").Select(t => "\"" + t.text + "\""))
			.Concat(AudioSource.played.Select(clip => "(" + clip + ")")));
	}

	static string Fold(string text) => string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
}
