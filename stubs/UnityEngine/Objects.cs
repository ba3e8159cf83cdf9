// Stand-in of the Unity engine: objects, components and assets. A GameObject is in the scene from
// its construction; PlayerLoop runs its scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>A copy of a GameObject (or of a Transform's object, returning the copy's Transform)
		/// with its pose, tag, layer and active flag, named "name(Clone)".</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			return original is Component ? copy.transform : copy;
		}

		/// <summary>Gone at the end of the frame, after OnDestroy.</summary>
		public static void Destroy(Object obj)
		{
			GameObject g = obj is Component c ? c.gameObject : (GameObject)obj;
			if (!PlayerLoop.destroyed.Contains(g)) PlayerLoop.destroyed.Add(g);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public string tag = "Untagged";
		public int layer;
		public bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>The active objects with that tag, in creation order.</summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return all.FindAll(g => g.active && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class Renderer : Component
	{
		Material[] slots = new Material[0];

		/// <summary>Gets a copy of the slot array; sets the slots.</summary>
		public Material[] materials { get { return (Material[])slots.Clone(); } set { slots = (Material[])value.Clone(); } }
		public Material[] sharedMaterials { get { return (Material[])slots.Clone(); } }
	}

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(string name) { this.name = name; }

		public void SetTexture(string property, Texture texture) { textures[property] = texture; }

		public Texture GetTexture(string property) { return textures.TryGetValue(property, out Texture t) ? t : null; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class GUISkin : Object
	{
		public GUISkin(string name) { this.name = name; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>No sound device: a line on standard output names the clip.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}
}
