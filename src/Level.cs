/*
 * Drives one level button on the map. OpenLevel and CompleteLevel swap which state object is
 * shown. StartLevel hands the level to the game scene through StaticSettingsForMap and
 * GameSettings, then loads that scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
	public int 				LevelNumber;
	/// <summary>
	/// Used as a zero-based index into DualLevels or SingleLevels, and the file name adds one to
	/// it, so 0 gives "d1" or "s1".
	/// </summary>
	public int 				LevelName;
	public LevelTypes 		LevelType;
	public MapSkins			MapSkin;
	public GameObject		Loading;
	public GameObject		Map;
	public GameObject 		LevelClosed;
	public GameObject		LevelCompleted;
	public GameObject		LevelOpened;
	public GameObject		Text;

	public void OpenLevel()
	{
		LevelClosed.SetActive(false);
		LevelOpened.SetActive(true);
	}

	public void CompleteLevel()
	{
		LevelClosed.SetActive(false);
		LevelCompleted.SetActive(true);
	}

	public void StartLevel()
	{
		if (PlayerPrefs.GetInt("Sound") == 1 )
		{
			GameObject.Find("ButtonClickSound").audio.Play();
		}

		// Stores the map's vertical scroll so that MapLevelManager.Start can restore it when the
		// map loads again.
		PlayerPrefs.SetFloat("MapPosition", Map.GetComponent<RectTransform>().anchoredPosition.y );

		GameObject.Find("Content").SetActive(false);

		Loading.SetActive(true);

		StaticSettingsForMap.MapGame = true;
		StaticSettingsForMap.CurrentLevelNumber = LevelNumber;

		if (MapSkin == MapSkins.Outside)
		{
			GameSettings.CurrentState.gui_switcher1 = false;
		}

		if (MapSkin == MapSkins.Inside)
		{
			GameSettings.CurrentState.gui_switcher1 = true;
		}
	
		// A type other than Dualside or Singleside leaves gui_switcher2, the file and the size
		// unchanged, and "dualSideGame" loads either way.
		if (LevelType == LevelTypes.Dualside)
		{
			GameSettings.CurrentState.gui_switcher2 = false;
			StaticSettingsForMap.SelectedDualLevelFile = "d" + (LevelName + 1);
			StaticSettingsForMap.size = GameSettings.CurrentState.levels.DualLevels[LevelName].size;
		}
	
		if (LevelType == LevelTypes.Singleside)
		{
			GameSettings.CurrentState.gui_switcher2  = true;
			StaticSettingsForMap.SelectedSingleLevelFile = "s" + (LevelName + 1);
			StaticSettingsForMap.size = GameSettings.CurrentState.levels.SingleLevels[LevelName].size;
		}
			Application.LoadLevel("dualSideGame");
	}
}
