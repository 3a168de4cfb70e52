/*
 * On start, it reads the elapsed-time text from the levelBuild component on "Main Camera", fills
 * the localized texts, marks the current level solved and saves the settings to disk. In Update, a
 * mouse click is raycast: "messageNoButton" loads the newGame scene and "messageOkButton" loads
 * dualSideGame.
 */
using UnityEngine;
using Syladex;

public class winMessage : MonoBehaviour
{
    public TextMesh timeTextOutput;
    public TextMesh headerText;
    public TextMesh playAgainText;
    string timeValue;
    Camera myCamera;

    void Start()
    {
        myCamera = (Camera)FindObjectOfType(typeof(Camera));
        timeValue = GameObject.Find("Main Camera").GetComponent<levelBuild>().timeText.text;
        headerText.text = Localization.GetString("youWin");
        playAgainText.text = Localization.GetString("wantPlayAgain");
        timeTextOutput.text = (Localization.GetString("pyramidSolvedFor") + " " + timeValue);
        // gui_switcher2 false means a dual-side level and true means a single-side level, so
        // exactly one of the two lists is updated, using its own selected index.
        if (GameSettings.CurrentState.gui_switcher2 == false)
        {
            GameSettings.CurrentState.levels.DualLevels[GameSettings.CurrentState.SelectedDualLevelNumber].solved = true;
        }
        if(GameSettings.CurrentState.gui_switcher2 == true)
        {
            GameSettings.CurrentState.levels.SingleLevels[GameSettings.CurrentState.SelectedSingleLevelNumber].solved = true;
        }
        GameSettings.CurrentState.editor.SaveSettingsToDisk();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray myRay = myCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(myRay, out hit))
            {
                if (hit.collider.gameObject.name == "messageNoButton")
                {
                    Application.LoadLevel("newGame");
                }

                if (hit.collider.gameObject.name == "messageOkButton")
                {
                    Application.LoadLevel("dualSideGame");
                }
            }
        }
    }
}
