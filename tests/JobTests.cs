/*
 * Plays the game through the Game driver: each fact builds a fresh Game, so the scene, prefs file
 * and solver history start empty, then sends host commands such as keys, clicks, drags, taps and
 * waits. Settle lets turns and replays finish before stickers, GUI controls, camera or the saved
 * history are checked. After "quit", SavedMoves counts the "faceID" entries in the movementHistory
 * pref.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of the scope, each driven as a player would.</summary>
public class JobTests
{
	/// <summary>
	/// Compares vectors by the length of their difference, so any component drift up to 0.01
	/// passes; the message shows both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

	[Fact]
	public void ColoursAtStart()
	{
		Game game = new Game();
		Assert.Equal("Red Red Red Red Red Red Red Red Red", string.Join(" ", game.Face("front")));
		Assert.Equal(new[] { "Red", "Orange", "Green", "Yellow", "Blue", "White" }, Host.faceNames.Select(f => game.Face(f).Distinct().Single()));
		// The front centre piece sits at z = -1. Its six material slots follow the order that
		// MaterialsComponent checks (right, top, left, bottom, front, back), so only slot 4,
		// front, is Red.
		Material[] centre = game.host.scene.pieces.Single(p => p.transform.position.z == -1 && p.tag == "Central Cube").renderer.sharedMaterials;
		Assert.Equal(new[] { "Black", "Black", "Black", "Black", "Red", "Black" }, centre.Select(m => m.name));
		// The skybox swaps opposite faces: _BackTex shows the front colour Red and _FrontTex shows
		// the back colour Orange; SettingsScreen relies on the same pairing.
		Assert.Contains("skybox: _FrontTex Orange, _BackTex Red, _RightTex Yellow, _LeftTex Green, _UpTex Blue, _DownTex White", game.host.Print());
	}

	[Fact]
	public void FaceTurnByKey()
	{
		// Five frames into the F turn the turn is still running, and the right face's first
		// sticker is asserted to read "-".
		Game game = new Game().Run("key F", "wait 5");
		Assert.Equal("-", game.Face("right")[0]);
		game.Settle();
		Assert.Equal(new[] { "White", "Green", "Green" }, game.Face("right").Take(3));
		Assert.Equal(new[] { "Green", "Green", "Green" }, game.Face("top").Skip(6));
		// Console output was redirected into game.output by the Game constructor, so this checks
		// the exact sound lines in the order they were played.
		Assert.Equal("sound: faceClick1\nsound: faceClick0\n", game.output.ToString());
		game.Run("quit");
		// Quitting saves the history as one JSON entry per move; F gives a single entry.
		Assert.Equal("[{\"faceID\":0,\"aH\":true}]", PlayerPrefs.GetString("movementHistory", ""));
		// Y on the frame the F turn ends: the bottom centre, updated before the front one, misses
		// it, and the top one's half waits for a second Y: R does nothing and a shuffle waits.
		string turnedF = new Game().Run("key F").Settle().Faces();
		game = new Game().Run("key F", "wait 24", "key Y", "key R", "key Z", "wait 40");
		Assert.Equal(turnedF, game.Faces());
		game.Run("key Y").Settle().Run("quit");
		// SavedMoves counts "faceID" substrings, so 8 means eight history entries once the second
		// Y has finished.
		Assert.Equal(8, game.SavedMoves());
	}

	[Fact]
	public void Shuffle()
	{
		Game game = new Game().Run("key Z").Settle();
		Assert.False(game.Solved());
		// The expected 10 saved moves cover both the Z shuffle and the button's shuffle.
		game.Click("Shuffle 5").Settle().Run("quit");
		Assert.Equal(10, game.SavedMoves());
	}

	[Fact]
	public void Reset()
	{
		Game game = new Game().Run("key F").Settle().Run("key R").Settle().Run("key X", "wait 1");
		Assert.True(game.Solved());
		// Reset empties the history, so nothing is saved on quit.
		game.Run("key U").Settle().Click("Reset").Run("quit");
		Assert.Equal(0, game.SavedMoves());
		// X on the frame a shuffle turn ends resets, and the rest of the shuffle is dropped.
		Assert.True(new Game().Run("key Z", "wait 4", "key X").Settle().Solved());
	}

	[Fact]
	public void Undo()
	{
		Game game = new Game().Run("key F").Settle();
		string afterF = game.Faces();
		// Undo reverts only the last turn, R, so the stickers return to their state after F and
		// only F stays saved.
		game.Run("key R").Settle().Click("Undo").Settle();
		Assert.Equal(afterF, game.Faces());
		game.Run("quit");
		Assert.Equal(1, game.SavedMoves());
	}

	[Fact]
	public void UndoAll()
	{
		// Undo All reverts everything, the shuffle included, back to a solved cube.
		Game game = new Game().Run("key F").Settle().Run("key U").Settle().Click("Shuffle 5").Settle().Click("Undo All").Settle();
		Assert.True(game.Solved());
		// R followed by C, the undo key, leaves the cube solved again.
		game.Run("key R").Settle().Run("key C").Settle();
		Assert.True(game.Solved());
		game.Run("quit");
		Assert.Equal(0, game.SavedMoves());
	}

	[Fact]
	public void HistoryKeptAcrossRuns()
	{
		Game game = new Game().Run("key F").Settle().Run("key R").Settle();
		string before = game.Faces();
		game.Restart();
		// While the saved history replays, every button but Reset is greyed.
		Assert.True(game.Greyed("Shuffle 5") && game.Greyed("Undo") && game.Greyed("Undo All") && !game.Greyed("Reset"));
		// Their keys, Z and C, wait for the replay too.
		game.Run("key Z", "key C").Settle();
		// Once the replay has settled, the stickers must match the ones seen before the restart.
		Assert.Equal(before, game.Faces());
		Assert.False(game.Greyed("Shuffle 5"));
	}

	[Fact]
	public void TurnByMouseDrag()
	{
		Game game = new Game();
		// At maps world points on the plane z = -1.5 to pixels. The drag runs from the top-middle
		// sticker of the Red front to the top-right one, which is +x.
		game.Run("down " + game.At(0, 1, -1.5f), "move " + game.At(1, 1, -1.5f), "up").Settle();
		// The top layer turns with the drag: the front's top row moves to the right face and
		// Yellow arrives on the front.
		Assert.Equal(new[] { "Red", "Red", "Red" }, game.Face("right").Take(3));
		Assert.Equal(new[] { "Yellow", "Yellow", "Yellow" }, game.Face("front").Take(3));
	}

	[Fact]
	public void MiddleLayerByMouse()
	{
		// A stored pref line is "kind<TAB>key<TAB>value"; kind "s" keeps "true" as a string.
		Game game = new Game("s\tdoubleMovement\ttrue");
		game.Run("down " + game.At(0, 1, -1.5f), "move " + game.At(0, 0, -1.5f), "up").Settle();
		string[] front = game.Face("front");
		Assert.Equal(new[] { "Red", "Red", "Red" }, new[] { front[1], front[4], front[7] });
		Assert.NotEqual("Red", front[0]);
		// The downward drag also moves the camera to (5, 5, 5).
		Near(new Vector3(5, 5, 5), game.Camera().position);
	}

	[Fact]
	public void CameraByMouse()
	{
		Game game = new Game().Run("down 100 500", "move 100 450", "up");
		Assert.NotEqual(5f, game.Camera().position.y, 2);
		// 8.66 is the length of (5, 5, ±5), √75, so the drag changes the camera's height but not
		// its distance from the centre.
		Assert.Equal(8.66f, game.Camera().position.magnitude, 2);
		game = new Game("s\thorizSwipe\ttrue").Run("down 100 500", "move 200 500", "up").Settle();
		// With horizSwipe on, a 100 px drag to the right takes the camera from its start at (5, 5,
		// -5) a quarter turn round y to (-5, 5, -5).
		Near(new Vector3(-5, 5, -5), game.Camera().position);
		// A drag that is mostly upward (20 px right, 80 px up) still moves the camera's height,
		// even with horizSwipe on.
		game = new Game("s\thorizSwipe\ttrue").Run("down 100 500", "move 120 420", "up").Settle();
		Assert.NotEqual(5f, game.Camera().position.y, 2);
	}

	[Fact]
	public void HintArrows()
	{
		Game game = new Game();
		game.Run("down " + game.At(0, 1, -1.5f), "wait 1");
		// Pressing the top-middle edge sticker shows four hint arrows; they are sorted because
		// their creation order is not what is tested.
		Assert.Equal(new[] { "hintArrow(Clone)", "hintArrow(Clone)", "hintArrow90Cam(Clone)", "hintArrowCam(Clone)" }, game.Hints().OrderBy(n => n));
		Assert.Contains("hintArrow(Clone) at", game.host.Print());
		game.Run("up");
		Assert.Empty(game.Hints());
	}

	[Fact]
	public void CameraByKeys()
	{
		Game game = new Game().Run("hold RightArrow 30", "hold Minus 10");
		Assert.NotEqual(5f, game.Camera().position.x, 2);
		Assert.Equal(8.66f, game.Camera().position.magnitude, 2);
		// Minus held for 10 frames leaves the orthographic size at 5.
		Assert.Equal(5f, UnityEngine.Camera.mainCamera.orthographicSize, 3);
		Transform helper = game.host.scene.cubeColider.transform;
		Near(Vector3.zero, helper.position);
		// The collider helper stays at the origin with its up axis facing the camera.
		Near(-game.Camera().forward, helper.up);
	}

	[Fact]
	public void ZoomButtons()
	{
		// The holds are long enough for the size to reach the asserted values, 1 and 10.
		Game game = new Game().Run("down 765 25", "wait 40", "up");
		Assert.Equal(1f, UnityEngine.Camera.mainCamera.orthographicSize);
		game.Run("down 765 65", "wait 100", "up");
		Assert.Equal(10f, UnityEngine.Camera.mainCamera.orthographicSize);
	}

	[Fact]
	public void SoundToggle()
	{
		// Clicking sfxOnIcon mutes the sound: the F turn then writes no sound line, and the
		// setting is still off after a restart.
		Game game = new Game().Click("sfxOnIcon").Run("key F").Settle();
		Assert.Equal("", game.output.ToString());
		game.Restart();
		Assert.Contains(GUI.controls, c => c.text == "sfxOffIcon");
		game.Click("sfxOffIcon").Run("key F").Settle();
		Assert.Contains("sound: faceClick0", game.output.ToString());
	}

	[Fact]
	public void SettingsScreen()
	{
		Game game = new Game().Click("settingsIcon").Run("wait 1");
		// Twelve controls appear in draw order, and Click matches their long labels by prefix.
		Assert.Equal(new[] { "Hints : ON", "Reset Camera", "Middle Layer Move (Experimental) : OFF", "Horiz. Swipe (Experimental) : OFF", "Front Color (Red) : Red",
			"Right Color (Green) : Green", "Top Color (Blue) : Blue", "Back Color (Orange) : Orange", "Left Color (Yellow) : Yellow", "Bottom Color (White) : White", "Back", "Defaults" },
			GUI.controls.Select(c => c.text));
		// Front Color steps from Red to Green. The skybox's back texture follows the front colour,
		// as in ColoursAtStart.
		game.Click("Front Color").Click("Hints");
		Assert.Equal("Green", game.Face("front").Distinct().Single());
		Assert.Equal("Green", RenderSettings.skybox.GetTexture("_BackTex").name);
		game.Click("Back").Run("wait 1").Restart();
		Assert.Equal("Green", game.Face("front").Distinct().Single());
		game.Run("key F").Settle();
		Assert.Empty(game.Click("settingsIcon").Click("Hints : OFF").Click("Back").Run("down " + game.At(0, 1, -1.5f), "wait 1", "up").Hints());
	}

	[Fact]
	public void CameraKeptAcrossRuns()
	{
		// The camera's position and angles are both kept across a restart.
		Game game = new Game().Run("hold LeftArrow 20", "hold UpArrow 10");
		Vector3 position = game.Camera().position, angles = game.Camera().rotation.eulerAngles;
		game.Restart();
		Near(position, game.Camera().position);
		Near(angles, game.Camera().rotation.eulerAngles);
		game.Click("settingsIcon").Click("Reset Camera");
		Near(new Vector3(5, 5, -5), game.Camera().position);
		// Reset Camera gives back the start pose (5, 5, -5) with angles (35, 315, 0).
		Near(new Vector3(35, 315, 0), game.Camera().rotation.eulerAngles);
	}

	[Fact]
	public void TurnByTouch()
	{
		Game game = new Game();
		// Tapping a corner sticker leaves the cube solved, while tapping the top-middle edge does
		// the same turn as key U and saves one move.
		game.Run("tap " + game.At(1, 1, -1.5f)).Settle();
		Assert.True(game.Solved());
		game.Run("tap " + game.At(0, 1, -1.5f)).Settle();
		string touched = game.Faces();
		Assert.Equal(touched, new Game().Run("key U").Settle().Faces());
		game.Run("quit");
		Assert.Equal(1, game.SavedMoves());
	}

	[Fact]
	public void Trails()
	{
		Game game = new Game();
		game.Run("down " + game.At(0, 0, -1.5f));
		Transform trail = PlayerLoop.objects.Single(g => g.name == "Trail").transform;
		// On a press the Trail sits 0.4 units from the front-centre point, toward the camera.
		Near(new Vector3(0, 0, -1.5f) - 0.4f * game.Camera().forward, trail.position);
		game.Run("move 100 500");
		// After moving, the trail lies in the plane through the origin at right angles to the
		// view.
		Assert.Equal(0f, Vector3.Dot(trail.position, game.Camera().forward), 1);
		Assert.True(trail.gameObject.active);
		game.Run("up");
		Assert.False(trail.gameObject.active);
		GameObject touch = PlayerLoop.objects.Single(g => g.name == "Touch Trail");
		Input.SetTouches(new Vector2(400, 300));
		game.Run("wait 1");
		// A touch at (400, 300) puts the Touch Trail one unit ahead of the camera; once the
		// touches end, it leaves the scene.
		Near(game.Camera().position + game.Camera().forward, touch.transform.position);
		Input.SetTouches();
		Assert.DoesNotContain("Touch Trail", game.Run("wait 1").host.Print());
	}

	[Fact]
	public void MaterialsComponent()
	{
		// The new Game only resets the scene and prefs; the piece is then built by hand.
		new Game();
		GameObject piece = new GameObject("piece");
		piece.AddComponent<Renderer>().materials = new Material[6];
		// RunFrame sends Start only once to each new component, through the stub's started set, so
		// all six fields must be set before the frame runs.
		Materials materials = piece.AddComponent<Materials>();
		materials.rightMaterial = new Material("right");
		materials.topMaterial = new Material("top");
		materials.leftMaterial = new Material("left");
		materials.bottomMaterial = new Material("bottom");
		materials.frontMaterial = new Material("front");
		materials.backMaterial = new Material("back");
		PlayerLoop.RunFrame();
		Assert.Equal(new[] { "right", "top", "left", "bottom", "front", "back" }, piece.renderer.sharedMaterials.Select(m => m.name));
	}

	[Fact]
	public void FaceAndAxisHelpers()
	{
		Assert.Equal(Quaternion.Euler(new Vector3(0, 90, 0)), Movement.FaceID.BACK.getHintRotation());
		Assert.Equal(Quaternion.Euler(new Vector3(0, 0, 90)), Movement.FaceID.BOTTOM.getHintRotation());
		Assert.Equal(Quaternion.identity, Movement.FaceID.RIGHT.getHintRotation());
		Assert.Equal(-Vector3.right, Movement.FaceID.RIGHT.getAxis0());
		Assert.Equal(Vector3.right, Movement.FaceID.LEFT.getAxis0());
		Assert.Equal(-Vector3.up, Movement.FaceID.BACK.getAxis1());
		Assert.Equal(Vector3.up, Movement.FaceID.TOP.getAxis1());
		// The largest component by size, z = -0.9, picks -forward, and the zero vector gives up.
		Assert.Equal(-Vector3.forward, Utils.GetWorldDirectionAligment(new Vector3(0.3f, 0.2f, -0.9f)));
		Assert.Equal(Vector3.up, Utils.GetWorldDirectionAligment(Vector3.zero));
	}
}
