// Stand-in of the Unity engine: the player loop that calls the scripts' messages (their private
// Start, Update, OnGUI and OnDestroy methods, found by name), quitting, and the log.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static List<GameObject> destroyed = new List<GameObject>();
		static HashSet<Component> started = new HashSet<Component>();

		/// <summary>Host: every object in the scene, in creation order.</summary>
		public static IReadOnlyList<GameObject> objects { get { return GameObject.all; } }

		/// <summary>Host: true once the game has quit.</summary>
		public static bool hasQuit;

		static void Send(Component c, string message)
		{
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(c, null);
		}

		static void SendAll(string message, bool once)
		{
			foreach (GameObject g in GameObject.all.ToArray())
				foreach (Component c in g.components.ToArray())
					if (g.active && c is MonoBehaviour && (!once || started.Add(c))) Send(c, message);
		}

		/// <summary>OnDestroy of each of the object's components, then the object leaves the scene.</summary>
		static void Remove(GameObject g)
		{
			foreach (Component c in g.components) Send(c, "OnDestroy");
			GameObject.all.Remove(g);
		}

		/// <summary>Host: one frame. Start for the components not started yet, then Update, then OnGUI
		/// once, then the frame's destructions; a quit asked for in the frame ends the game.</summary>
		public static void RunFrame()
		{
			GUI.controls.Clear();
			SendAll("Start", true);
			SendAll("Update", false);
			GUI.enabled = true;
			SendAll("OnGUI", false);
			foreach (GameObject g in destroyed.ToArray()) Remove(g);
			destroyed.Clear();
			Input.EndFrame();
			if (Application.quitRequested) Quit();
		}

		/// <summary>Host: quits as the engine does: OnDestroy runs on every object still alive.</summary>
		public static void Quit()
		{
			foreach (GameObject g in GameObject.all.ToArray()) Remove(g);
			Clear();
			hasQuit = true;
		}

		/// <summary>Host: an empty scene and no input, before a scene is built.</summary>
		public static void Clear()
		{
			GameObject.all.Clear();
			destroyed.Clear();
			started.Clear();
			Input.Clear();
			Application.quitRequested = hasQuit = false;
		}
	}

	public static class Application
	{
		internal static bool quitRequested;

		/// <summary>The game quits at the end of this frame.</summary>
		public static void Quit() { quitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
