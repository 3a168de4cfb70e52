/*
 * Drives the game as a player would and checks what the game shows afterwards. Each test enters
 * the game through Play's helpers (ToGame, ToPicker or Start), then acts through Player's taps by
 * object name or world position, swipes, key presses and waits. Because removals, turns and
 * dialogs take effect over time, the tests interleave Player.Wait calls with their assertions. The
 * checks look at Engine.scene, the tile objects Play.Tiles returns, on-screen texts read through
 * Play.Text, and the components that appear on tiles.
 */
using System.Linq;
using GameSettings;
using Syladex;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void TheMiddleLevelIsBuiltWithPairedTilesMarkedFreeTilesAndCounters()
	{
		Play.ToGame(false, 0, 1);
		Assert.Equal("dualSideGame", Engine.scene);
		Assert.Equal(34, Play.Tiles().Length);
		// Every tile type occurs an even number of times, so the whole board can in principle be
		// cleared in pairs.
		Assert.All(Play.Tiles().GroupBy(Play.Type), g => Assert.Equal(0, g.Count() % 2));
		Assert.Equal(12, Play.Tiles().Count(Play.Marked));
		// Layer 1 is the middle layer, covered from both the front and the back (see LevelTests),
		// so none of its tiles may carry the mark.
		Assert.True(Play.Tiles().Where(t => Play.Marked(t) && Play.Layer(t) == 1).Count() == 0);
		Assert.NotEqual("0", Play.Text("freePairText"));
		Assert.Equal("34", Play.Text("blockCountText"));
		Assert.Equal("3", Play.Text("shuffleCountText"));
		Player.Wait(1);
		// One waited second shows as 00:00:01 on the clock.
		Assert.Equal("00:00:01", Play.Text("time"));
		Assert.Equal("texture", GameObject.Find("skyBox").renderer.material.mainTexture.name);
	}

	[Fact]
	public void TheNightSkinPicksItsSkyAndLights()
	{
		Play.ToPicker();
		Player.Tap("gui_switcher1");
		Player.Tap("gui_pushGameButton");
		Player.Wait(0.5f);
		Assert.Equal("texture2", GameObject.Find("skyBox").renderer.material.mainTexture.name);
		Assert.Equal(0.62f, GameObject.Find("Directional light").light.intensity);
		Assert.Equal(0.94f, GameObject.Find("Point light").light.intensity);
	}

	[Fact]
	public void TapsSelectFreeTilesMoveTheSelectionIgnoreCoveredTilesAndRemovePairs()
	{
		Play.ToGame(false, 0, 1);
		GameObject[] pair = Play.Pair(2);
		// A marked top-layer tile of a different type, so tapping it and then pair[0] moves the
		// selection instead of removing a pair.
		GameObject other = Play.Tiles().First(t => Play.Marked(t) && Play.Layer(t) == 2 && Play.Type(t) != Play.Type(pair[0]));
		Player.Tap(other.name);
		Assert.NotNull(other.transform.FindChild("select"));
		Player.Tap(pair[0].name);
		Assert.Null(other.transform.FindChild("select"));
		Assert.NotNull(pair[0].transform.FindChild("select"));

		// the uncovered rim of a corner tile of the middle layer, under the top layer
		GameObject covered = Play.Tiles().First(t => t.name.StartsWith("y_1_z_0_x_0_"));
		// Tapping by world position rather than by name sends the ray to that exact point; the
		// tile must stay unselected and the counter must stay at 34.
		Player.Tap(covered.transform.position + new Vector3(-0.3f, 0, 0.4f));
		Assert.Null(covered.transform.FindChild("select"));
		Assert.Equal("34", Play.Text("blockCountText"));

		Player.Tap(pair[1].name);
		// The removal starts as soon as the second tile is tapped: killBlock is added at once,
		// after 0.1 s the tiles are shrinking and the counter reads 32, and by 0.6 s both tiles
		// are gone.
		Assert.NotNull(pair[0].GetComponent<killBlock>());
		Player.Wait(0.1f);
		Assert.True(pair[1].transform.localScale.x < 1);
		Assert.Equal("32", Play.Text("blockCountText"));
		Player.Wait(0.5f);
		Assert.Equal(32, Play.Tiles().Length);
		Assert.DoesNotContain(pair[0], Play.Tiles());
	}

	[Fact]
	public void ADoubleSideLevelHintsTheSwipeAndTurnsToTilesFreeFromTheBack()
	{
		Play.ToGame(false, 0, 1);
		Assert.NotNull(GameObject.Find("Gestures"));
		// A leftward swipe hides the Gestures hint and turns the container to 180 degrees, the
		// back face, where layer 0 is on top, so a layer-0 pair can then be removed.
		Player.Swipe(-200);
		Assert.Null(GameObject.Find("Gestures"));
		Assert.Equal(180, GameObject.Find("LevelContainer").transform.localEulerAngles.z);
		foreach (GameObject tile in Play.Pair(0)) Player.Tap(tile.name);
		Player.Wait(0.6f);
		Assert.Equal(32, Play.Tiles().Length);

		Play.ToGame(true, 0, 1);
		// With true as the first argument no hint is shown, and a rightward swipe ends with the
		// container at 0 degrees.
		Assert.Null(GameObject.Find("Gestures"));
		Player.Swipe(200);
		Assert.Equal(0, GameObject.Find("LevelContainer").transform.localEulerAngles.z);
	}

	[Fact]
	public void ShuffleDealsTheRemainingTilesAgainThreeTimesAtMost()
	{
		Play.ToGame(false, 0, 1);
		// Four taps with left running 2, 1, 0, -1: the counter reads 2, 1, 0 and then stays 0.
		// Only the first three taps reorder the tile names; the fourth, with no shuffles left,
		// changes nothing. The tile count and a non-zero free-pair count hold throughout.
		for (int left = 2; left >= -1; left--)
		{
			string[] before = Play.Tiles().Select(t => t.name).ToArray();
			Player.Tap("shuffle_button");
			Player.Wait(0.2f);
			Assert.Equal(System.Math.Max(left, 0).ToString(), Play.Text("shuffleCountText"));
			Assert.Equal(left >= 0, !before.SequenceEqual(Play.Tiles().Select(t => t.name)));
			Assert.Equal(34, Play.Tiles().Length);
			Assert.NotEqual("0", Play.Text("freePairText"));
		}
	}

	[Fact]
	public void HelpSpinsAFreePairTurningThePyramidToItFirst()
	{
		Play.ToGame(false, 0, 5);
		// Top is the highest type among marked types with two or more marked tiles. Its pair lies
		// in layer 0, the back face, so help must first turn the container to 180 degrees.
		// showPair appears only after the wait.
		int top = Play.Tiles().Where(Play.Marked).GroupBy(Play.Type).Where(g => g.Count() > 1).Max(g => g.Key);
		GameObject[] pair = Play.Tiles().Where(t => Play.Marked(t) && Play.Type(t) == top).ToArray();
		Assert.All(pair, t => Assert.Equal(0, Play.Layer(t)));
		Player.Tap("help_button");
		Assert.Equal(180, GameObject.Find("LevelContainer").transform.localEulerAngles.z);
		Assert.Null(pair[0].GetComponent<showPair>());
		Player.Wait(0.6f);
		Assert.Equal(2, pair.Count(t => t.GetComponent<showPair>() != null));
	}

	[Fact]
	public void TheMenuButtonAndEscapeAskBeforeLeavingToThePicker()
	{
		Play.ToGame(false, 0, 1);
		Player.Tap("menu_button");
		Player.Wait(0.1f);
		// The exit question shows only after the short wait; Escape then opens the same dialog,
		// and Ok leaves to the picker scene newGame.
		Assert.Equal(Localization.GetString("exitToMenu"), Play.Text("headerText"));
		Player.Tap("messageNoButton");
		Assert.Null(GameObject.Find("levelExitMessage"));
		Player.Key(KeyCode.Escape);
		Player.Tap("messageOkButton");
		Assert.Equal("newGame", Engine.scene);
	}

	[Fact]
	public void ClearingEveryTileWinsMarksTheLevelSolvedAndOffersAnotherGo()
	{
		Play.ToGame(true, 0, 1);
		Play.Clear();
		Assert.NotNull(GameObject.Find("youWinMessage(Clone)"));
		// The text starts with the localized prefix and 00:00:0, so the level must be cleared in
		// under ten seconds.
		Assert.StartsWith(Localization.GetString("pyramidSolvedFor") + " 00:00:0", Play.Text("timeTextOutput"));
		Player.Tap("messageOkButton");
		Assert.Equal("dualSideGame", Engine.scene);
		// Ok reloads the game scene with a 4-tile level, which is cleared again so that No can be
		// tested.
		Assert.Equal(4, Play.Tiles().Length);
		Play.Clear();
		Player.Tap("messageNoButton");
		Assert.Equal("newGame", Engine.scene);
		Player.Wait(0.1f);
		Assert.NotNull(GameObject.Find("gui_checkbox"));
	}

	[Fact]
	public void OneFreeTileLeftLosesAndTheDialogOffersAnotherGo()
	{
		Play.ToGame(true, 2, 5);
		GameObject[] ends = Play.Tiles().Where(t => t.name.StartsWith("y_0_z_0_x_0_") || t.name.StartsWith("y_0_z_0_x_2_")).ToArray();
		// Both end tiles of the front row share a type; removing them leaves one free tile, which
		// is a loss.
		Assert.Equal(Play.Type(ends[0]), Play.Type(ends[1]));
		foreach (GameObject tile in ends) Player.Tap(tile.name);
		Player.Wait(0.1f);
		Assert.NotNull(GameObject.Find("youLooseMessage(Clone)"));
		// Reseeding before the reload makes the second deal reproducible, so the same two taps
		// again lead to the lose dialog.
		UnityEngine.Random.seed = 5;
		Player.Tap("messageOkButton");
		Assert.Equal(2, Play.Events.FindAll(e => e == "scene dualSideGame").Count);
		foreach (GameObject tile in Play.Tiles().Where(t => t.name.StartsWith("y_0_z_0_x_0_") || t.name.StartsWith("y_0_z_0_x_2_")).ToArray()) Player.Tap(tile.name);
		Player.Wait(0.1f);
		Player.Tap("messageNoButton");
		Assert.Equal("newGame", Engine.scene);
	}

	[Fact]
	public void EqualFreeTilesPairOnceEachAndThreeMakeOnePair()
	{
		Play.Start();
		CurrentState.gui_switcher2 = true;
		CurrentState.SelectedSingleLevelFile = "s1";
		var level = new currentLevel();
		level.readLevelFromAssets();
		foreach (var (types, pairs) in new[] { (new[] { 5, 5, 7, 7 }, 2), (new[] { 5, 5, 5, 7 }, 1) })
		{
			level.blocksOnLevel = new GameObject[4];
			for (int n = 0; n < 4; n++)
				level.blocksOnLevel[n] = new GameObject("y_0_z_" + n / 2 + "_x_" + n % 2 + "_" + types[n] + "_" + n);
			// With types {5,5,7,7} two pairs are counted; with {5,5,5,7}, three equal free tiles
			// still make only one pair.
			Assert.Equal(pairs, level.countFreePair());
		}
	}
}
