/*
 * Reads the shipped level files through currentLevel and checks the level list, sizes and tile
 * counts, which tiles are free, and how removing tiles frees others. Read sets the global
 * CurrentState before each read, so it must run before a test queries a level.
 */
using GameSettings;
using Xunit;

public class LevelTests
{
	static currentLevel Read(string file)
	{
		// Files starting with s are single levels; both names are set so the one helper reads
		// either kind.
		CurrentState.gui_switcher2 = file.StartsWith("s");
		StaticSettingsForMap.MapGame = false;
		CurrentState.SelectedDualLevelFile = file;
		CurrentState.SelectedSingleLevelFile = file;
		var level = new currentLevel();
		level.readLevelFromAssets();
		return level;
	}

	[Fact]
	public void TheShippedFilesAreListedInOrderWithNamesAndSizes()
	{
		var levels = new levels.MahjongLevels();
		levels.initializeLevels();
		Assert.Equal(new[] { "d1", "d2" }, levels.DualLevels.ConvertAll(l => l.fileName));
		Assert.Equal(new[] { "s1", "s2", "s3" }, levels.SingleLevels.ConvertAll(l => l.fileName));
		Assert.Equal("Diamond", levels.DualLevels[0].levelName);
		// Sizes are compared to three decimal places.
		Assert.Equal(1.856f, levels.DualLevels[0].size, 3);
		Assert.Equal(2.9f, levels.SingleLevels[0].size, 3);
		Assert.Equal(34, Read("d1").blocksCount);
	}

	[Fact]
	public void ATileIsFreeOnlyWhenUncoveredFromThatSideAndOpenAtOneEnd()
	{
		currentLevel d1 = Read("d1");
		// front: the top layer is 2, over the shifted middle layer 1
		Assert.True(d1.checkRemoveFromFront(0, 2, 1));
		Assert.False(d1.checkRemoveFromFront(1, 2, 1));
		Assert.False(d1.checkRemoveFromFront(0, 1, 0));
		Assert.False(d1.checkRemoveFromFront(3, 1, 3));
		// back: layer 0 is on top
		Assert.True(d1.checkRemoveFromBack(2, 0, 0));
		Assert.False(d1.checkRemoveFromBack(1, 0, 0));
		Assert.False(d1.checkRemoveFromBack(3, 1, 3));
	}

	[Fact]
	public void RemovingATileFreesItsNeighbourAndTheTileItCovered()
	{
		currentLevel d1 = Read("d1");
		// Removing tile (0, 2, 0) frees its neighbour (1, 2, 0) in the top layer and lowers the
		// count from 34 to 33.
		d1.removeBlock(0, 2, 0);
		Assert.True(d1.checkRemoveFromFront(1, 2, 0));
		Assert.Equal(33, d1.blocksCount);

		Assert.False(d1.checkRemoveFromFront(3, 1, 3));
		d1.removeBlock(2, 2, 2);
		Assert.True(d1.checkRemoveFromFront(3, 1, 3));
	}
}
