/*
 * On Awake, rebuilds both level lists from resources and reloads the saved settings.
 */
using UnityEngine;

public class InitLevelsForMap : MonoBehaviour
{

	void Awake() {
		GameSettings.CurrentState.levels = new levels.MahjongLevels();
		GameSettings.CurrentState.levels.initializeLevels();
		
		GameSettings.CurrentState.editor.LoadSettingsFromDisk();
	}
}
