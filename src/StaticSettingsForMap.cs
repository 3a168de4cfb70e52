/*
 * Static fields carry the chosen map level across scene loads. CheckNewLevel raises the saved
 * "CompletedLevels" count when the current 1-based level number exceeds it, and never lowers it.
 */
using UnityEngine;

public static class StaticSettingsForMap {
	public static int 		CurrentLevelNumber;
	public static string 	SelectedDualLevelFile;
	public static string 	SelectedSingleLevelFile;
	public static bool 		MapGame = false;
	public static MapLevelsArr[] MapLevelsArr;
	public static float 	size = 0;
	
	public static void CheckNewLevel() {
		int CompletedLevelsCount = PlayerPrefs.GetInt("CompletedLevels");
		Debug.Log("CompletedLevels " + CompletedLevelsCount);
		
		// E.g. with 3 completed, playing level 4 stores 4, so the map then opens the fifth button.
		if (CurrentLevelNumber > CompletedLevelsCount)
		{
			Debug.Log("StaticSettingsForMap.CurrentLevelNumber " + CurrentLevelNumber);
			PlayerPrefs.SetInt("CompletedLevels", CurrentLevelNumber);
		}
	}
}

public class MapLevelsArr
{
	public MapSkins Skin;
	public LevelTypes Type;
	public int LevelName;
	public float size;
	
}
