/*
 * Sets up the level map when it starts. It restores the saved scroll position, numbers each button
 * from 1, and copies each button's name, skin, type and size into
 * StaticSettingsForMap.MapLevelsArr. It then uses the saved "CompletedLevels" count to mark
 * finished levels and open the next one. Escape returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapLevelManager : MonoBehaviour
{
	public GameObject[] MapLevels;

	// Use this for initialization
	void Start ()
	{
		// PlayerPrefs.GetFloat returns 0 for a missing key, so a map never left from a level keeps
		// its layout position.
		if (PlayerPrefs.GetFloat("MapPosition") != 0)
		{
			GetComponent<RectTransform>().anchoredPosition = new Vector2(-3, PlayerPrefs.GetFloat("MapPosition"));
		}

		int CompletedLevelsCount = PlayerPrefs.GetInt("CompletedLevels");

		StaticSettingsForMap.MapLevelsArr = new MapLevelsArr[MapLevels.Length];

		for(var i = 0; i < MapLevels.Length; i++)
		{
			MapLevels[i].GetComponent<Level>().Text.GetComponent<Text>().text = (i+1).ToString();
			MapLevels[i].GetComponent<Level>().LevelNumber = i + 1;

			StaticSettingsForMap.MapLevelsArr[i] = new MapLevelsArr();
			StaticSettingsForMap.MapLevelsArr[i].LevelName = MapLevels[i].GetComponent<Level>().LevelName;
			StaticSettingsForMap.MapLevelsArr[i].Skin = MapLevels[i].GetComponent<Level>().MapSkin;
			StaticSettingsForMap.MapLevelsArr[i].Type = MapLevels[i].GetComponent<Level>().LevelType;

			if (StaticSettingsForMap.MapLevelsArr[i].Type == LevelTypes.Dualside)
			{
				// Reads level lists that must already be filled, as InitLevelsForMap's Awake does.
				StaticSettingsForMap.MapLevelsArr[i].size = GameSettings.CurrentState.levels.DualLevels[StaticSettingsForMap.MapLevelsArr[i].LevelName].size;
			}
			
			if (StaticSettingsForMap.MapLevelsArr[i].Type == LevelTypes.Singleside)
			{
				StaticSettingsForMap.MapLevelsArr[i].size = GameSettings.CurrentState.levels.SingleLevels[StaticSettingsForMap.MapLevelsArr[i].LevelName].size;
			}		
		}


		// Completing levels
		if (CompletedLevelsCount > 0)
		{
			// With 3 of 10 completed, buttons 0–2 are completed and button 3 is opened and scaled
			// to 0.7; when all are completed, none is opened.
			for(var i = 0; i < CompletedLevelsCount; i++)
			{
				MapLevels[i].GetComponent<Level>().CompleteLevel();
			}
		}

		// Open New level
		if (CompletedLevelsCount < MapLevels.Length)
		{
			MapLevels[CompletedLevelsCount].GetComponent<Level>().OpenLevel();
			MapLevels[CompletedLevelsCount].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape ))
		{
			Application.LoadLevel("mainmenu");
		}
	}
}
