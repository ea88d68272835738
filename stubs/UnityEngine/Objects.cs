// Stand-in for the Unity engine, not Unity: a scene's objects, with the members src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of what a scene holds; stands as false when missing.
	/// </summary>
	public class Object
	{
		public string name;

		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		/// <summary>
		/// Puts a copy of a kept object, with its tag, scale and components, into the scene.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				copy.Attach ((Component)c.MemberwiseClone ());
			}
			return copy;
		}

		public static void Destroy (Object obj)
		{
			Player.objects.Remove ((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public bool activeSelf = true;

		public Transform transform = new Transform ();

		internal List<Component> components = new List<Component> ();

		/// <summary>
		/// Makes an object in the loaded scene, as Unity does.
		/// </summary>
		public GameObject (string name)
		{
			this.name = name;
			Player.objects.Add (this);
		}

		/// <summary>
		/// The active object of the loaded scene by that name, or null.
		/// </summary>
		public static GameObject Find (string name)
		{
			return Player.objects.Find (o => o.activeSelf && o.name == name);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			return Attach (new T ());
		}

		internal T Attach<T> (T c) where T : Component
		{
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)components.Find (c => c is T);
		}

		/// <summary>
		/// Objects have no children here, so this looks at the object itself.
		/// </summary>
		public T GetComponentInChildren<T> () where T : Component
		{
			return GetComponent<T> ();
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}
	}

	public class Transform
	{
		public Vector3 position;

		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	/// <summary>
	/// Base of the scripts: the frame loop calls their own Awake, Start and Update.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>
		/// Runs the routine to its first yield now; the frame loop resumes it.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Player.Run (routine);
		}
	}

	public class Renderer : Component
	{
		/// <summary>
		/// A sprite is one unit square, so its extents are half the object's scale.
		/// </summary>
		public Bounds bounds {
			get {
				Vector3 s = gameObject.transform.localScale;
				return new Bounds { extents = new Vector3 (s.x / 2, s.y / 2, s.z / 2) };
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color { a = 1f };

		public Sprite sprite;
	}

	public class Sprite : Object
	{
	}

	/// <summary>
	/// A square the size of the object's scale, for Physics.Raycast.
	/// </summary>
	public class Collider : Component
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		/// <summary>
		/// Set by the host, as a scene's wiring does.
		/// </summary>
		public Action onClick;
	}
}
