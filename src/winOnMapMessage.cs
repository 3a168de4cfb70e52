/*
 * Win popup for map progression. On start it shows the elapsed time, hides the next button on the
 * final map level and calls CheckNewLevel when a map game is running. Clicks go to the map, replay
 * the level or advance. Advancing increments CurrentLevelNumber and then reads the entry at that
 * number minus one, which sets the skin and mode flags, the level file and the size before loading
 * dualSideGame.
 */
using UnityEngine;

public class winOnMapMessage : MonoBehaviour {

    public TextMesh timeTextOutput;
    public TextMesh headerText;
    string timeValue;
    Camera myCamera;
    public GameObject NextLevelButton;
    
    void Start()
    {
        // Logs the current map level number to the console.
        Debug.Log(StaticSettingsForMap.CurrentLevelNumber.ToString());
        myCamera = (Camera)FindObjectOfType(typeof(Camera));
        timeValue = GameObject.Find("Main Camera").GetComponent<levelBuild>().timeText.text;
        // CurrentLevelNumber counts from 1, so it equals the array length on the last entry, which
        // has no next level.
        if (StaticSettingsForMap.CurrentLevelNumber >= StaticSettingsForMap.MapLevelsArr.Length)
        {
            NextLevelButton.SetActive(false);
        }
        headerText.text = Syladex.Localization.GetString("youWin");
        
        if(StaticSettingsForMap.MapGame == true)
        {
            StaticSettingsForMap.CheckNewLevel(); 
        }
        
        timeTextOutput.text = (Syladex.Localization.GetString("pyramidSolvedFor") + " " + timeValue);

    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray myRay = myCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(myRay, out hit))
            {
                if (hit.collider.gameObject.name == "messageMapButton")
                {
                    Application.LoadLevel("Map");
                }

                if (hit.collider.gameObject.name == "messageReplayButton")
                {
                    Application.LoadLevel("dualSideGame");
                }

                if (hit.collider.gameObject.name == "messageNextButton")
                {
                    // Sets MapGame so that the next win again records map progress through
                    // CheckNewLevel.
                    StaticSettingsForMap.MapGame = true;
                    StaticSettingsForMap.CurrentLevelNumber++;
                    // Subtracting one converts the 1-based number to an array index; e.g. after
                    // advancing from 3 to 4, entry MapLevelsArr[3] is read.
                    if (StaticSettingsForMap.MapLevelsArr[StaticSettingsForMap.CurrentLevelNumber - 1].Skin == MapSkins.Outside)
                    {
                        // gui_switcher1 stores the skin: false means Outside and true means
                        // Inside.
                        GameSettings.CurrentState.gui_switcher1 = false;//Outside 
                    }
                    if(StaticSettingsForMap.MapLevelsArr[StaticSettingsForMap.CurrentLevelNumber - 1].Skin == MapSkins.Inside)
                    {
                        GameSettings.CurrentState.gui_switcher1 = true;//Inside
                    }
                    if (StaticSettingsForMap.MapLevelsArr[StaticSettingsForMap.CurrentLevelNumber - 1].Type == LevelTypes.Dualside)
                    {
                        // gui_switcher2 false selects dual-side mode, the same meaning that
                        // winMessage and showLevel use.
                        GameSettings.CurrentState.gui_switcher2 = false;//dual
                        // The file name and size are stored in StaticSettingsForMap rather than in
                        // CurrentState; the parentheses evaluate LevelName + 1 before it is joined
                        // to the "d" prefix.
                        StaticSettingsForMap.SelectedDualLevelFile = "d" + (StaticSettingsForMap.MapLevelsArr[StaticSettingsForMap.CurrentLevelNumber - 1].LevelName + 1);
                        StaticSettingsForMap.size = StaticSettingsForMap.MapLevelsArr[StaticSettingsForMap.CurrentLevelNumber - 1].size;
                    }
                    if(StaticSettingsForMap.MapLevelsArr[StaticSettingsForMap.CurrentLevelNumber - 1].Type == LevelTypes.Singleside)
                    {
                        GameSettings.CurrentState.gui_switcher2 = true;//single
                        StaticSettingsForMap.SelectedSingleLevelFile = "s" + (StaticSettingsForMap.MapLevelsArr[StaticSettingsForMap.CurrentLevelNumber - 1].LevelName + 1);
                        StaticSettingsForMap.size = StaticSettingsForMap.MapLevelsArr[StaticSettingsForMap.CurrentLevelNumber - 1].size;     
                    }
                    Application.LoadLevel("dualSideGame");
                }
            }
        }
    }
}

/// <summary>
/// Kind of map level; Dualside maps to gui_switcher2 false and Singleside to true when advancing.
/// </summary>
public enum LevelTypes
{
    Dualside,
    Singleside
}

/// <summary>
/// Map skin; Outside maps to gui_switcher1 false and Inside to true.
/// </summary>
public enum MapSkins
{
    Outside,
    Inside
}
