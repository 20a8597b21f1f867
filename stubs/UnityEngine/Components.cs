//A stand-in for the Unity engine's built-in components: only the members that the game's scripts call, and those
//that the host sets as inspector values. Art and sound are blank: nothing is rendered or heard.
using System.Collections.Generic;

namespace UnityEngine {
	//A blank sprite is a unit square scaled by its transform.
	public class SpriteRenderer : Component {
		public bool enabled = true;
		public Color color = Color.white;
		public string sortingLayerName = "Default";

		public Bounds bounds => new Bounds { size = transform.size };
	}

	//A unit box scaled by its transform.
	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class Rigidbody2D : Component {
		public float mass = 1;
		public Vector2 velocity;
		internal Vector2 force;
		bool sleeping;

		public void AddForce(Vector2 force) => this.force += force;

		//Stops the body and zeroes its velocity until WakeUp.
		public void Sleep(){
			sleeping = true;
			velocity = new Vector2();
		}

		public void WakeUp() => sleeping = false;

		public bool IsSleeping() => sleeping;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => parameters[name] = value;
	}

	public class AudioSource : Behaviour {
		//The names of the clips played, for the host to print.
		public static readonly List<string> played = new List<string>();

		public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
	}

	//A blank placeholder with a name.
	public class AudioClip : Object {
	}

	//A blank placeholder with a name.
	public class Texture2D : Object {
	}

	//Its position is in viewport coordinates (0 to 1); the host prints its text.
	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	//Orthographic, looking along z from its position.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main => FindObjectOfType<Camera>();

		Vector3 halfView => new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize);

		public Vector3 ScreenToWorldPoint(Vector3 point){
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (2 * point.x / Screen.width - 1) * halfView.x, centre.y + (2 * point.y / Screen.height - 1) * halfView.y, centre.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point){
			Vector3 centre = transform.position;
			return new Vector3(((point.x - centre.x) / halfView.x + 1) * Screen.width / 2, ((point.y - centre.y) / halfView.y + 1) * Screen.height / 2, point.z - centre.z);
		}
	}
}
