using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: turns typed commands into input, runs the frames and prints the screen.
/// Pixel points are typed with their origin at the window's top-left.
/// </summary>
public class Host
{
	public readonly Scene scene;
	readonly TextWriter output;
	Vector3 pointer;

	/// <summary>Takes over a scene that was just built and shows its first frame.</summary>
	public Host(Scene scene, TextWriter output)
	{
		this.scene = scene;
		this.output = output;
		Frames(1);
	}

	void Frames(int count)
	{
		for (int i = 0; i < count && !PlayerLoop.hasQuit; i++) PlayerLoop.RunFrame();
	}

	/// <summary>Reads "X Y" (origin top-left) at words 1 and 2 as a pixel with its origin bottom-left.</summary>
	static bool Pixel(string[] words, out Vector3 pixel)
	{
		bool ok = float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
			& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y);
		pixel = new Vector3(x, Screen.height - y, 0f);
		return ok;
	}

	/// <summary>Runs one command; false for a line it does not know.</summary>
	public bool Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string command = w[0] + "/" + w.Length;
		int frames = 1;
		Vector3 pixel = pointer;
		if ((command == "hold/3" || command == "wait/2") && !int.TryParse(w[w.Length - 1], out frames)) return false;
		if (w.Length == 3 && command != "hold/3" && !Pixel(w, out pixel)) return false;
		switch (command)
		{
			case "key/2":
			case "hold/3":
				if (!Enum.TryParse(w[1], out KeyCode key)) return false;
				Input.SetKey(key, true);
				Frames(frames);
				Input.SetKey(key, false);
				return true;
			case "click/3":
				Input.SetMouse(pointer = pixel, true);
				Frames(1);
				Input.SetMouse(pixel, false);
				Frames(1);
				return true;
			case "down/3":
			case "move/3":
				Input.SetMouse(pointer = pixel, true);
				Frames(1);
				return true;
			case "up/1":
				Input.SetMouse(pointer, false);
				Frames(1);
				return true;
			case "tap/3":
				Input.SetTouches(new Vector2(pixel.x, pixel.y));
				Frames(1);
				Input.SetTouches();
				Frames(1);
				return true;
			case "wait/2":
				Frames(frames);
				return true;
			case "print/1":
				output.Write(Print());
				return true;
			case "quit/1":
				if (!PlayerLoop.hasQuit) PlayerLoop.Quit();
				return true;
		}
		return false;
	}

	// Each face as a player outside it sees it: its outward direction, then its right and up.
	public static readonly string[] faceNames = { "front", "back", "right", "left", "top", "bottom" };
	static readonly Vector3[,] faceAxes =
	{
		{ new Vector3(0, 0, -1), new Vector3(1, 0, 0), new Vector3(0, 1, 0) },
		{ new Vector3(0, 0, 1), new Vector3(-1, 0, 0), new Vector3(0, 1, 0) },
		{ new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 1, 0) },
		{ new Vector3(-1, 0, 0), new Vector3(0, 0, -1), new Vector3(0, 1, 0) },
		{ new Vector3(0, 1, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1) },
		{ new Vector3(0, -1, 0), new Vector3(1, 0, 0), new Vector3(0, 0, -1) },
	};
	// The local side of each of a piece's material slots: right, top, left, bottom, front, back.
	static readonly Vector3[] slotSides =
	{
		new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(-1, 0, 0), new Vector3(0, -1, 0), new Vector3(0, 0, -1), new Vector3(0, 0, 1)
	};

	/// <summary>The nine stickers of a face, row by row from its top-left as seen from outside.</summary>
	public string[] Stickers(int face)
	{
		Vector3 outward = faceAxes[face, 0], right = faceAxes[face, 1], up = faceAxes[face, 2];
		string[] stickers = new string[9];
		for (int row = 0; row < 3; row++)
			for (int column = 0; column < 3; column++)
			{
				Vector3 cell = outward + right * (column - 1) + up * (1 - row);
				GameObject piece = scene.pieces.Find(p => (p.transform.position - cell).magnitude < 0.5f);
				stickers[row * 3 + column] = "-";
				for (int s = 0; piece != null && s < slotSides.Length; s++)
					if (Vector3.Dot(piece.transform.rotation * slotSides[s], outward) > 0.9f) stickers[row * 3 + column] = piece.renderer.sharedMaterials[s].name;
			}
		return stickers;
	}

	static string Format(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z); }

	/// <summary>What a player would see: the faces, the GUI drawn in the last frame, the camera, the
	/// skybox and the other active objects.</summary>
	public string Print()
	{
		StringBuilder text = new StringBuilder();
		for (int face = 0; face < 6; face++)
		{
			string[] s = Stickers(face);
			text.AppendLine(string.Format("{0,-8}{1} {2} {3} | {4} {5} {6} | {7} {8} {9}", faceNames[face] + ":", s[0], s[1], s[2], s[3], s[4], s[5], s[6], s[7], s[8]));
		}
		foreach (GUIControl c in GUI.controls)
			text.AppendLine(string.Format(CultureInfo.InvariantCulture, "button [{0}] at {1:0.#},{2:0.#} size {3:0.#}x{4:0.#}{5}", c.text, c.rect.x, c.rect.y, c.rect.width, c.rect.height, c.enabled ? "" : " (greyed)"));
		Camera camera = Camera.mainCamera;
		if (camera != null)
			text.AppendLine(string.Format(CultureInfo.InvariantCulture, "camera at {0} turned {1} size {2:0.##}",
				Format(camera.transform.position), Format(camera.transform.rotation.eulerAngles), camera.orthographicSize));
		List<string> sides = new List<string>();
		foreach (string side in new[] { "_FrontTex", "_BackTex", "_RightTex", "_LeftTex", "_UpTex", "_DownTex" })
		{
			Texture t = RenderSettings.skybox.GetTexture(side);
			sides.Add(side + " " + (t == null ? "-" : t.name));
		}
		text.AppendLine("skybox: " + string.Join(", ", sides));
		foreach (GameObject g in PlayerLoop.objects)
			if (g.active && g.collider == null && g.renderer == null && g.GetComponent<Behaviour>() == null)
				text.AppendLine(g.name + " at " + Format(g.transform.position));
		return text.ToString();
	}
}
