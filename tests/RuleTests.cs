/*
 * Checks the rules behind the features, one fact each: which way drags and keys turn, how the
 * history counts and replays, what the options do, and how Escape and the hints behave. Each fact
 * starts from a fresh Game and compares stickers, camera positions, GUI controls or the number of
 * saved history entries.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on: turn senses, the history, the options and the screens.</summary>
public class RuleTests
{
	/// <summary>
	/// Takes the first three of a face's nine stickers.
	/// </summary>
	static string[] Row(Game game, string face) { return game.Face(face).Take(3).ToArray(); }

	[Fact]
	public void DragsTurnTheSharedFaceInTheDragsSense()
	{
		Game game = new Game();
		// The turn follows the drag's direction, not where it starts: a leftward drag from the
		// top-middle sticker, or from the top-right one, brings Red to the left face, while a
		// rightward drag brings it to the right face.
		game.Run("down " + game.At(0, 1, -1.5f), "move " + game.At(-1, 1, -1.5f), "up").Settle();
		Assert.Equal(new[] { "Red", "Red", "Red" }, Row(game, "left"));
		game = new Game();
		game.Run("down " + game.At(1, 1, -1.5f), "move " + game.At(0, 1, -1.5f), "up").Settle();
		Assert.Equal(new[] { "Red", "Red", "Red" }, Row(game, "left"));
		game = new Game();
		game.Run("down " + game.At(-1, 1, -1.5f), "move " + game.At(0, 1, -1.5f), "up").Settle();
		Assert.Equal(new[] { "Red", "Red", "Red" }, Row(game, "right"));
	}

	[Fact]
	public void AnticlockwiseThenClockwiseGivesTheStartBack()
	{
		Game game = new Game().Run("key U").Settle();
		Assert.False(game.Solved());
		// Keypad5 undoes the U turn.
		Assert.True(game.Run("key Keypad5").Settle().Solved());
	}

	[Fact]
	public void DoubleKeysTurnTwoOppositeFacesTogether()
	{
		Game game = new Game().Run("key S").Settle();
		// S turns the top and bottom layers: the top face's middle row keeps Blue and its first
		// row loses it.
		Assert.Equal(new[] { "Blue", "Blue", "Blue" }, game.Face("top").Skip(3).Take(3));
		Assert.DoesNotContain("Blue", game.Face("top").Take(3));
		Assert.True(game.Run("key Alpha2").Settle().Solved());
		game.Run("quit");
		// The expected 4 entries come from the two double-key presses alone.
		Assert.Equal(4, game.SavedMoves());
	}

	[Fact]
	public void UndoAndResetLeaveTheRestAlone()
	{
		// Undo on an empty history leaves the cube solved.
		Game game = new Game().Click("Undo").Settle();
		Assert.True(game.Solved());
		// X pressed in the same frame as F does not reset: the cube stays unsolved and F's one
		// move is saved.
		game.Run("key F", "key X").Settle();
		Assert.False(game.Solved());
		game.Run("quit");
		Assert.Equal(1, game.SavedMoves());
	}

	[Fact]
	public void ALongReplayEndsInTheSameStickersAndLeavesKeysAnimated()
	{
		Game game = new Game().Run("key D").Settle().Run("key F").Settle();
		string afterTwo = game.Faces();
		for (int i = 0; i < 10; i++) game.Run(i % 2 == 0 ? "key R" : "key F").Settle();
		string before = game.Faces();
		// The two moves before the last 10 each end on the frame after the one that starts them.
		Assert.Equal(afterTwo, game.Restart().Run("wait 2").Faces());
		// Shuffle 5 is greyed during the replay, so clicking it changes nothing once the replay
		// has settled.
		game.Click("Shuffle 5").Settle();
		Assert.Equal(before, game.Faces());
		game.Run("key D", "wait 5");
		// After the replay, a key turn is still animated: five frames in, a "-" sticker shows.
		Assert.Contains("-", game.Faces());
		game.Settle();
	}

	[Fact]
	public void MiddleLayerTurnsOnlyWithTheSetting()
	{
		Game game = new Game("s\tdoubleMovement\ttrue");
		game.Run("down " + game.At(0, 0, -1.5f), "move " + game.At(0, 1, -1.5f), "up").Settle();
		// With the setting on, an upward drag in the middle column leaves that column Red, while
		// the corners change and the camera goes to (5, -5, -5).
		Assert.Equal(new[] { "Red", "Red", "Red" }, game.Face("front").Where((s, i) => i % 3 == 1));
		Assert.NotEqual("Red", game.Face("front")[0]);
		Assert.Equal(new Vector3(5, -5, -5).ToString(), game.Camera().position.ToString());
		game = new Game();
		game.Run("down " + game.At(0, 1, -1.5f), "move " + game.At(0, 0, -1.5f), "up").Settle();
		// Without the setting, the same kind of drag leaves the cube solved and only moves the
		// camera.
		Assert.True(game.Solved());
		Assert.Equal(new Vector3(5, 5, 5).ToString(), game.Camera().position.ToString());
	}

	[Fact]
	public void HorizontalSwipeTurnsOnlyWithTheSetting()
	{
		Game game = new Game().Run("down 100 500", "move 200 500", "up").Settle();
		// Without horizSwipe, a horizontal drag leaves the camera in place. With it, a
		// right-to-left drag gives (5, 5, 5), the mirror of the (-5, 5, -5) that CameraByMouse
		// gets from a left-to-right drag.
		Assert.Equal(new Vector3(5, 5, -5).ToString(), game.Camera().position.ToString());
		game = new Game("s\thorizSwipe\ttrue").Run("down 200 500", "move 100 500", "up").Settle();
		Assert.Equal(new Vector3(5, 5, 5).ToString(), game.Camera().position.ToString());
	}

	[Fact]
	public void StoredSettingsAreReadAsTheCodeSays()
	{
		// Per the assertions, the stored "Black" is used as the front colour, "Purple" leaves the
		// back centre Red, and "yes" shows the sfx icon as off and the middle-layer option as ON.
		Game game = new Game("s\tfrontColor\tBlack", "s\tbackColor\tPurple", "s\tsfx\tyes", "s\tdoubleMovement\tyes");
		Assert.Equal("Black", game.Face("front")[4]);
		Assert.Equal("Red", game.Face("back")[4]);
		Assert.Contains(GUI.controls, c => c.text == "sfxOffIcon");
		game.Click("settingsIcon").Click("Front Color").Click("Back Color");
		Assert.Contains(GUI.controls, c => c.text == "Middle Layer Move (Experimental) : ON");
		Assert.Equal("Red", game.Face("front")[4]);
		Assert.Equal("Green", game.Face("back")[4]);
		// Defaults gives the back colour Orange again.
		game.Click("Defaults");
		Assert.Equal("Orange", game.Face("back")[4]);
	}

	[Fact]
	public void EscapeLeavesTheSettingsThenQuits()
	{
		// Escape first closes the settings screen without quitting; on the main screen it quits,
		// saving F's one move.
		Game game = new Game().Click("settingsIcon").Run("key Escape", "wait 1");
		Assert.Contains(GUI.controls, c => c.text == "Shuffle 5");
		Assert.False(PlayerLoop.hasQuit);
		game.Run("key F").Settle().Run("key Escape");
		Assert.True(PlayerLoop.hasQuit);
		Assert.Equal(1, game.SavedMoves());
	}

	[Fact]
	public void CentreAndCornerHintsFollowThePieceAndItsOpenSides()
	{
		Game game = new Game();
		game.Run("down " + game.At(0, 0, -1.5f), "wait 1");
		// Pressing the front centre shows only camera hint arrows.
		Assert.Equal(new[] { "hintArrowCam(Clone)" }, game.Hints().Distinct());
		game.Run("up", "down " + game.At(1, 1, -1.5f), "wait 1");
		// Pressing a corner sticker shows two straight arrows and two 90-degree arrows.
		Assert.Equal(new[] { "hintArrow(Clone)", "hintArrow(Clone)", "hintArrow90(Clone)", "hintArrow90(Clone)" }, game.Hints().OrderBy(n => n));
	}
}
