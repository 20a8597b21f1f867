//A stand-in for the Unity engine's objects, components and transforms: only the members that the game's scripts
//call, and those that the host needs to build its scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		internal virtual bool Gone => destroyed;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Gone;

		//As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		//Clones a GameObject with its components and children into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject copy = Player.Clone((GameObject)original, null);
			copy.transform.position = position;
			return copy;
		}

		//Takes effect at the end of the frame.
		public static void Destroy(Object gameObject) => Player.doomed.Add((GameObject)gameObject);

		public static void DontDestroyOnLoad(Object gameObject) => ((GameObject)gameObject).kept = true;

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectsOfType(typeof(T)).FirstOrDefault();

		public static Object[] FindObjectsOfType(Type type) => Player.objects.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new(){
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) => Player.objects.FirstOrDefault(g => g.name == name);
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool Gone => gameObject.destroyed;

		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
		public Collider2D collider2D => GetComponent<Collider2D>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Player.Resume(this, routine);
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	//There is no rotation: a child moves and scales with its parent.
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 lossyScale => parentTransform == null ? localScale : Multiply(parentTransform.lossyScale, localScale);

		//The size of the unit square that a blank sprite or a box collider covers.
		internal Vector3 size => new Vector3(Math.Abs(lossyScale.x), Math.Abs(lossyScale.y), Math.Abs(lossyScale.z));

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + Multiply(parentTransform.lossyScale, localPosition);
			set => localPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale);
		}

		//Setting it keeps the world position.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Transform FindChild(string name) => children.FirstOrDefault(child => child.gameObject.name == name);

		public void Translate(Vector3 translation) => position += translation;

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		static Vector3 Multiply(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}
}
