/*
 * Builds the whole scene in one call: it fixes the screen at 800 by 600 and the frame time at 1/60
 * second, then makes the orthographic camera, the 26 pieces of a 3 by 3 by 3 grid without its
 * middle cell, and the Game object that carries the configuration and the scripts added here. The
 * objects those scripts need are made here and handed to them. Each piece starts with six black
 * slots, and only the six centres get a Movement with its keys.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene as the scene file would hold it: the camera, the 26 pieces, the object that holds the
/// game's scripts, the helper collider, the trails and the blank hint objects.
/// </summary>
public class Scene
{
	public GameObject mainCamera;
	public GameObject game;
	public GameObject cubeColider;
	public List<GameObject> pieces = new List<GameObject>();

	// Keys of the centres, by centre: anticlockwise, clockwise, double anticlockwise, double clockwise.
	static readonly Dictionary<Vector3, KeyCode[]> centreKeys = new Dictionary<Vector3, KeyCode[]>
	{
		{ new Vector3(0, 0, -1), new[] { KeyCode.F, KeyCode.Keypad1, KeyCode.S, KeyCode.Alpha2 } },
		{ new Vector3(0, 0, 1), new[] { KeyCode.B, KeyCode.Keypad2, KeyCode.S, KeyCode.Alpha2 } },
		{ new Vector3(1, 0, 0), new[] { KeyCode.R, KeyCode.Keypad3, KeyCode.M, KeyCode.Alpha3 } },
		{ new Vector3(-1, 0, 0), new[] { KeyCode.L, KeyCode.Keypad4, KeyCode.M, KeyCode.Alpha3 } },
		{ new Vector3(0, 1, 0), new[] { KeyCode.U, KeyCode.Keypad5, KeyCode.Y, KeyCode.Alpha4 } },
		{ new Vector3(0, -1, 0), new[] { KeyCode.D, KeyCode.Keypad6, KeyCode.Y, KeyCode.Alpha4 } },
	};

	/// <summary>
	/// While it stays inactive, Physics.Raycast, FindGameObjectsWithTag and Host.Print pass over
	/// it.
	/// </summary>
	static GameObject Hidden(string name)
	{
		GameObject g = new GameObject(name);
		g.active = false;
		return g;
	}

	public static Scene Build()
	{
		PlayerLoop.Clear();
		// Host.Pixel flips typed rows against this height, so a typed Y of 0 becomes pixel row
		// 600.
		Screen.width = 800;
		Screen.height = 600;
		Time.deltaTime = 1f / 60f;
		RenderSettings.skybox = new Material("Skybox");
		Scene scene = new Scene();

		scene.mainCamera = new GameObject("Main Camera");
		scene.mainCamera.tag = "MainCamera";
		scene.mainCamera.transform.position = new Vector3(5f, 5f, -5f);
		// Turns 0 about Z, then 35 about X, then 315 about Y; with orthographicSize 4 and 600
		// rows, Camera.Offset scales each pixel to 4 / 300, about 0.0133 world units.
		scene.mainCamera.transform.rotation = Quaternion.Euler(new Vector3(35, 315, 0));
		Camera camera = scene.mainCamera.AddComponent<Camera>();
		camera.isOrthoGraphic = true;
		camera.orthographicSize = 4f;
		CameraScript cameraScript = scene.mainCamera.AddComponent<CameraScript>();
		scene.mainCamera.AddComponent<PersistentTransform>();

		Material black = new Material("Black");
		// Indexed by the count of non-zero coordinates, so slot 0 is never read; (1, 0, -1) counts
		// 2 and becomes "Edge Cube (1.0, 0.0, -1.0)".
		string[] tags = { null, "Central Cube", "Edge Cube", "Vertex Cube" };
		for (int x = -1; x <= 1; x++)
			for (int y = -1; y <= 1; y++)
				for (int z = -1; z <= 1; z++)
				{
					int nonZero = (x != 0 ? 1 : 0) + (y != 0 ? 1 : 0) + (z != 0 ? 1 : 0);
					if (nonZero == 0) continue;
					Vector3 position = new Vector3(x, y, z);
					GameObject piece = new GameObject(tags[nonZero] + " " + position);
					piece.tag = tags[nonZero];
					piece.transform.position = position;
					piece.AddComponent<BoxCollider>();
					// Host.Stickers reads these six slots as the local right, top, left, bottom,
					// front and back sides; one black instance fills all six.
					piece.AddComponent<Renderer>().materials = new[] { black, black, black, black, black, black };
					piece.AddComponent<AssignMaterials>();
					if (nonZero == 1)
					{
						Movement movement = piece.AddComponent<Movement>();
						// Opposite centres share their double-turn keys: (1, 0, 0) gets R,
						// Keypad3, M, Alpha3 and (-1, 0, 0) gets L, Keypad4, M, Alpha3.
						KeyCode[] keys = centreKeys[position];
						movement.keyCodeAH = keys[0];
						movement.keyCodeH = keys[1];
						movement.keyCodeDoubleAH = keys[2];
						movement.keyCodeDoubleH = keys[3];
					}
					scene.pieces.Add(piece);
				}

		scene.game = new GameObject("Game");
		GameConfig config = scene.game.AddComponent<GameConfig>();
		// Black reuses the pieces' own material instead of a new one; both arrays line up index by
		// index with config.colors.
		config.materials = System.Array.ConvertAll(config.colors, c => c == "Black" ? black : new Material(c));
		config.textures = System.Array.ConvertAll(config.colors, c => new Texture2D(c));
		config.faceClick0 = new AudioClip("faceClick0");
		config.faceClick1 = new AudioClip("faceClick1");
		scene.game.AddComponent<Solver>();
		scene.game.AddComponent<AutomaticCommands>();
		GuiCommands gui = scene.game.AddComponent<GuiCommands>();
		gui.zoomInIcon = new Texture2D("zoomInIcon");
		gui.zoomOutIcon = new Texture2D("zoomOutIcon");
		gui.sfxOffIcon = new Texture2D("sfxOffIcon");
		gui.sfxOnIcon = new Texture2D("sfxOnIcon");
		gui.hintsOffIcon = new Texture2D("hintsOffIcon");
		gui.hintsOnIcon = new Texture2D("hintsOnIcon");
		gui.settingsIcon = new Texture2D("settingsIcon");
		gui.guiSkin = new GUISkin("guiSkin");
		MouseMovementTrigger mouse = scene.game.AddComponent<MouseMovementTrigger>();
		scene.game.AddComponent<TouchMovementTrigger>();
		MouseTrailRender mouseTrail = scene.game.AddComponent<MouseTrailRender>();
		TouchTrailRender touchTrail = scene.game.AddComponent<TouchTrailRender>();

		scene.cubeColider = new GameObject("Cube Colider");
		// Layer 2 makes Physics.Raycast skip this thin slab at the origin, so only a direct
		// Collider.Raycast on it can hit it.
		scene.cubeColider.layer = 2;
		scene.cubeColider.AddComponent<BoxCollider>().size = new Vector3(20f, 0.01f, 20f);
		cameraScript.cubeColider = scene.cubeColider;
		mouseTrail.cubeColider = scene.cubeColider;
		mouseTrail.trail = Hidden("Trail");
		touchTrail.touches = new[] { Hidden("Touch Trail") };

		mouse.hintArrowCam = Hidden("hintArrowCam");
		mouse.hintArrow = Hidden("hintArrow");
		mouse.hintArrow90Cam = Hidden("hintArrow90Cam");
		mouse.hintArrow90 = Hidden("hintArrow90");
		mouse.empty = Hidden("empty").transform;
		mouse.speed = 180f;
		mouse.hintoffset0 = 0.6f;
		mouse.hintoffset1 = 0.5f;
		return scene;
	}
}
