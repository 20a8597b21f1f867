//Builds in code what each of the game's scenes holds: the names, tags, children and inspector values that the scripts
//look up. Art and sound are blank placeholders named after their field; the camera shows 20 units of height.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class Scenes {
	public static void Register(){
		// The keys are the scene names; each maps to the method that builds that scene in code.
		Player.scenes["Loading"] = LoadingScene;
		Player.scenes["MainMenu"] = MainMenuScene;
		Player.scenes["Instructions"] = InstructionsScene;
		Player.scenes["Highscores"] = HighscoresScene;
		Player.scenes["Game"] = GameScene;
	}

	static void LoadingScene(){
		MainCamera();
		Make("GameSettings").AddComponent<GameSettings>();
	}

	static void MainMenuScene(){
		MainCamera();
		GameObject menu = Make("MainMenu");
		Sprite("Sky", menu.transform);
		menu.AddComponent<AudioSource>();
		MainMenu script = menu.AddComponent<MainMenu>();
		script.title = Blank<Texture2D>("title");
		script.loadingImg = Blank<Texture2D>("loadingImg");
		script.menuStyle = new GUIStyle();
		script.clickSFX = Blank<AudioClip>("clickSFX");
		script.introSFX = Blank<AudioClip>("introSFX");
	}

	static void InstructionsScene(){
		GameObject rules = Make("Instructions");
		rules.AddComponent<AudioSource>();
		Instructions script = rules.AddComponent<Instructions>();
		script.instructionsStyle = new GUIStyle();
		script.instructions = Blanks<Texture2D>("instructions", 3);
		script.btnSound = Blank<AudioClip>("btnSound");
	}

	static void HighscoresScene(){
		MainCamera();
		GameObject scores = Make("Highscores");
		Sprite("Sky", scores.transform);
		Highscores script = scores.AddComponent<Highscores>();
		script.scoresGUI = new GUIStyle();
		script.buttonGUI = new GUIStyle();
		script.menuBtn = Blank<Texture2D>("menuBtn");
	}

	//GameManager places its sky, dark screen and limits itself; the pools are large enough that every generator finds
	//a free piece.
	static void GameScene(){
		MainCamera();
		GameObject manager = Make("GameManager");
		GameManager game = manager.AddComponent<GameManager>();
		game.gameStyle = new GUIStyle();
		game.pausedImg = Blank<Texture2D>("pausedImg");
		game.gameOverImg = Blank<Texture2D>("gameOverImg");
		game.practiceOverlay = Blank<Texture2D>("practiceOverlay");
		game.scoreText = Make("ScoreText");
		game.scoreText.AddComponent<GUIText>();
		game.scoreText.AddComponent<ScoreText>();
		Player.Prefab(game.scoreText);
		Sprite("Sky", manager.transform);
		Sprite("DarkScreen", manager.transform).enabled = false;
		GameObject limits = Make("LevelLimits", manager.transform);
		// The four limits are solid colliders, unlike the trigger zones below, so they stop bodies
		// instead of only reporting contact.
		foreach(string side in new[] { "Top", "Bottom", "Left", "Right" }){
			Make(side, limits.transform).AddComponent<Collider2D>();
		}
		// Scripts find these two zones by their tag, so renaming a tag here breaks those lookups.
		Make("StreetLevel", manager.transform, "StreetLevel").AddComponent<Collider2D>().isTrigger = true;
		Make("CleanUp", manager.transform, "CleanUp").AddComponent<Collider2D>().isTrigger = true;

		GameObject splat = Make("Splat", width: 0.8f, height: 0.3f);
		splat.AddComponent<SpriteRenderer>();
		splat.AddComponent<AudioSource>();
		Splat splatScript = splat.AddComponent<Splat>();
		splatScript.duration = 0.5f;
		splatScript.splatSFX = Blanks<AudioClip>("splatSFX", 2);
		Player.Prefab(splat);

		GameObject poop = Make("Poop", null, "Poop", width: 0.4f, height: 0.4f);
		poop.AddComponent<SpriteRenderer>();
		poop.AddComponent<Rigidbody2D>();
		poop.AddComponent<Collider2D>().isTrigger = true;
		// The poop and the bird both hold this same splat object.
		poop.AddComponent<Poop>().splat = splat;
		Player.Prefab(poop);
		Make("Poops");

		GameObject bird = Make("Bird", null, "Player", -8, 4, 1.5f, 1.5f);
		bird.AddComponent<Rigidbody2D>();
		bird.AddComponent<Collider2D>();
		bird.AddComponent<Animator>();
		bird.AddComponent<AudioSource>();
		Sprite("Body", bird.transform);
		// Offsets scale with the bird: at scale 1.5 the head's (0.4, 0.3) sits (0.6, 0.45) from
		// the bird's centre.
		Sprite("Head", bird.transform, x: 0.4f, y: 0.3f, width: 0.5f, height: 0.5f);
		// Local offset, so at the bird's scale of 1.5 the drop point sits 0.9 units below its
		// centre.
		Make("PoopPos", bird.transform, y: -0.6f);
		Bird birdScript = bird.AddComponent<Bird>();
		birdScript.poop = poop;
		birdScript.splat = splat;
		// Blanks names each clip after the field plus its index, poopSounds0 to poopSounds2; tests
		// look for that prefix in the output.
		birdScript.poopSounds = Blanks<AudioClip>("poopSounds", 3);
		birdScript.deathSound = Blank<AudioClip>("deathSound");
		birdScript.eatSound = Blank<AudioClip>("eatSound");
		birdScript.flapSound = Blank<AudioClip>("flapSound");
		birdScript.chirpList = Blanks<AudioClip>("chirpList", 4).ToList();

		GameObject street = Make("StreetManager");
		StreetManager streets = street.AddComponent<StreetManager>();
		// Pool builds all four now, in index order, and passes each index to the lambda.
		streets.pedestrians = Pool(4, i => {
			GameObject pedestrian = Piece("Pedestrian", street.transform, "Pedestrian", 1, 3);
			pedestrian.AddComponent<Animator>();
			return pedestrian.AddComponent<Pedestrian>();
		});
		//Every other target can be flown through; each holds the splat that a hit shows.
		streets.targets = Pool(6, i => {
			GameObject target = Piece("Target", street.transform, "TargetScenery", 2, 3);
			Sprite("Splat", target.transform, "Splat", y: 0.4f, width: 0.8f, height: 0.2f).enabled = false;
			Target script = target.AddComponent<Target>();
			// Odd i: targets 1, 3 and 5 block the bird, while 0, 2 and 4 do not. Tests rely on
			// this split.
			script.collideable = i % 2 == 1;
			return script;
		});
		streets.houses = Pool(12, i => {
			GameObject house = Piece("House", street.transform, "House", 10, 6);
			// Only the first house carries a post.
			if(i == 0){
				// Set after Piece, which had put the post at local x 100. With the house scaled 10
				// by 6, (0.4, 0.55) lies 4 units right and 3.3 up from its centre.
				Piece("Post", house.transform, "Post", 0.05f, 0.25f).transform.localPosition = new Vector3(0.4f, 0.55f);
			}
			return house.AddComponent<Scenery>();
		});
		streets.streetSections = Pool(12, i => Piece("Street", street.transform, "Street", 10, 4).AddComponent<Scenery>());

		GameObject pickups = Make("PickupManager");
		PickupManager pickupScript = pickups.AddComponent<PickupManager>();
		pickupScript.fly = Pickup("Fly");
		pickupScript.bee = Pickup("Bee");
		pickupScript.maxCloudSize = 3;
		// Clouds have no parent, so their waiting x of 100 is in world space.
		pickupScript.clouds = Pool(6, i => Piece("Cloud", null, "Cloud", 2, 1).AddComponent<Scenery>());
	}

	static void MainCamera(){
		GameObject camera = Make("Main Camera", null, "MainCamera");
		// A z of -10 keeps the camera in front of everything built at z 0.
		camera.transform.position = new Vector3(0, 0, -10);
		// Orthographic size is half the view height, so 10 shows 20 units.
		camera.AddComponent<Camera>().orthographicSize = 10;
	}

	static GameObject Make(string name, Transform parent = null, string tag = "Untagged", float x = 0, float y = 0, float width = 1, float height = 1){
		GameObject gameObject = new GameObject(name) { tag = tag };
		// The parent is set before position and scale, so x, y, width and height are local to it;
		// with a null parent they are world values.
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = new Vector3(x, y);
		gameObject.transform.localScale = new Vector3(width, height, 1);
		return gameObject;
	}

	static SpriteRenderer Sprite(string name, Transform parent, string tag = "Untagged", float x = 0, float y = 0, float width = 1, float height = 1){
		return Make(name, parent, tag, x, y, width, height).AddComponent<SpriteRenderer>();
	}

	//A piece of scenery waiting in its pool off screen, hidden, its trigger off.
	static GameObject Piece(string name, Transform parent, string tag, float width, float height){
		// The x of 100 is local to the parent; under StreetManager at the origin it is also world
		// x 100.
		SpriteRenderer sprite = Sprite(name, parent, tag, 100, 0, width, height);
		sprite.enabled = false;
		Collider2D collider = sprite.gameObject.AddComponent<Collider2D>();
		collider.isTrigger = true;
		collider.enabled = false;
		return sprite.gameObject;
	}

	static GameObject Pickup(string tag){
		GameObject pickup = Make(tag, null, tag, width: 0.8f, height: 0.8f);
		pickup.AddComponent<SpriteRenderer>();
		pickup.AddComponent<Collider2D>().isTrigger = true;
		pickup.AddComponent<Animator>();
		pickup.AddComponent<Pickup>();
		Sprite("PracticeWords", pickup.transform, y: 1, width: 2, height: 0.5f);
		return Player.Prefab(pickup);
	}

	/// <summary>
	/// ToList builds every piece here, during the scene build, not when the list is first read.
	/// </summary>
	static List<T> Pool<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToList();

	/// <summary>
	/// Needs a parameterless constructor; the name is all that marks the placeholder, and tests
	/// read it back.
	/// </summary>
	static T Blank<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

	static T[] Blanks<T>(string field, int count) where T : UnityEngine.Object, new() => Enumerable.Range(0, count).Select(i => Blank<T>(field + i)).ToArray();
}
