using System.IO;
using UnityEngine;
using Xunit;

//The engine's state is static: one test plays at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Plays the host's commands as a user would, and places things in the scene where a test needs them.
static class Play {
	//Starts the host on a PlayerPrefs file of its own and goes on to the main menu.
	public static string Start(bool android = false, string prefs = null){
		PlayerPrefs.path = prefs ?? Path.GetTempFileName();
		Host.Start(android);
		return Host.Run("wait 2");
	}

	public static Bird Game(string button = "New Game", bool android = false, string prefs = null){
		Start(android, prefs);
		Host.Run("click " + button);
		return Find<Bird>();
	}

	public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

	//Stops the bird where it is, so that what is placed under it stays clear of it.
	public static Vector3 Hold(Bird bird){
		bird.rigidbody2D.velocity = new Vector2();
		return bird.transform.position;
	}

	//Places a piece of scenery where the bird's next poop lands at once.
	public static T Under<T>(T piece, Bird bird) where T : Scenery {
		piece.Activate(Hold(bird) + new Vector3(0.5f, -2.6f));
		return piece;
	}

	public static string Feed(Bird bird){
		Object.Instantiate(Find<PickupManager>().fly, bird.transform.position, Quaternion.identity);
		return Host.Run("wait 1");
	}

	//Drops the bird onto the street.
	public static string Crash(Bird bird){
		bird.transform.position = new Vector3(-8, -7.5f);
		return Host.Run("wait 1");
	}
}
