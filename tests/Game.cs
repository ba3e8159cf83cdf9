using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh scene with a fresh prefs file and an empty history, driven through the example's host.</summary>
public class Game
{
	public Host host;
	public readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.GetTempFileName();

	public Game(params string[] storedPrefs)
	{
		File.WriteAllLines(prefs, storedPrefs);
		Console.SetOut(output);
		Start();
	}

	void Start()
	{
		PlayerPrefs.Open(prefs);
		Solver.ClearHistory();
		host = new Host(Scene.Build(), output);
	}

	public Game Run(params string[] lines)
	{
		foreach (string line in lines) Assert.True(host.Run(line), line);
		return this;
	}

	/// <summary>Frames until no turn, queued command or replay is left, and a camera turn has ended.</summary>
	public Game Settle()
	{
		for (int i = 0; i < 3000 && !(Movement.getState() == Movement.State.STILL && Solver.GetInstance().AllowCommands() && AutomaticCommands.GetInstance().IsCommandListEmpty()); i++) Run("wait 1");
		return Run("wait 40");
	}

	/// <summary>Quits as the engine does and starts again on the saved prefs.</summary>
	public Game Restart()
	{
		Run("quit");
		Start();
		return this;
	}

	public string[] Face(string name) { return host.Stickers(Array.IndexOf(Host.faceNames, name)); }

	public string Faces() { return string.Join("/", Host.faceNames.Select(f => string.Join(" ", Face(f)))); }

	public bool Solved() { return Host.faceNames.All(f => Face(f).Distinct().Count() == 1); }

	public Transform Camera() { return UnityEngine.Camera.mainCamera.transform; }

	/// <summary>The pixel (origin top-left) where the camera shows a world point.</summary>
	public string At(float x, float y, float z)
	{
		float scale = Screen.height / 2f / UnityEngine.Camera.mainCamera.orthographicSize;
		Vector3 d = new Vector3(x, y, z) - Camera().position;
		return string.Format(CultureInfo.InvariantCulture, "{0} {1}", Screen.width / 2f + Vector3.Dot(d, Camera().right) * scale, Screen.height / 2f - Vector3.Dot(d, Camera().up) * scale);
	}

	/// <summary>Clicks the centre of the GUI control drawn with that text, or the one text that starts so.</summary>
	public Game Click(string text)
	{
		GUIControl c = GUI.controls.Any(b => b.text == text) ? GUI.controls.Single(b => b.text == text) : GUI.controls.Single(b => b.text.StartsWith(text));
		return Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", c.rect.x + c.rect.width / 2, c.rect.y + c.rect.height / 2));
	}

	public bool Greyed(string text) { return !GUI.controls.Single(b => b.text == text).enabled; }

	/// <summary>The moves saved on quit.</summary>
	public int SavedMoves() { return PlayerPrefs.GetString("movementHistory", "").Split("faceID").Length - 1; }

	public string[] Hints() { return PlayerLoop.objects.Where(g => g.active && g.name.StartsWith("hint")).Select(g => g.name).ToArray(); }
}
