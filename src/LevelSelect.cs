/*
 * Runs a three-slot carousel for browsing levels. The left, central and right container objects
 * under "content" each hold one level, built by startNewGame.LevelToContainer from the dual or the
 * single list as gui_switcher2 selects. Start rebuilds the lists, reloads saved settings and fills
 * the slots around the saved selection. Arrow clicks, arrow keys and swipes in the touch zone set
 * LockControl and a direction flag. Update then calls the matching swipe method each frame until
 * the slide ends; at that point the far slot is destroyed, a new one is filled on the other side,
 * and ShowCurrentLevel records the new selection.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour
{
    private touchControl TouchControl;

    GameObject content;
    public GameObject textPrefab;
    public GameObject CurrentLevelNumberMesh;
	public GameObject CurrentLevelName;

	// Зоны смены местами контейнеров
	public Vector3 LeftPlusContainerPosition; 
	public Vector3 LeftContainerPosition;
	public Vector3 CentralContainerPosition;
	public Vector3 RightContainerPosition;
	public Vector3 RightPlusContainerPosition;

	/// <summary>
	/// Distance per second passed to Vector3.MoveTowards, so a slide between slots 2 units apart
	/// takes 0.4 s at the default of 5.
	/// </summary>
	public float SwipeSpeed = 5.0f;
    private Camera myCamera;
	private GameObject gui_arrow_left;
	private GameObject gui_arrow_right;
	private GameObject gui_checkbox;
	
	/// <summary>
	/// These flags stay true across frames, so the slide keeps running in Update until the swipe
	/// method clears its flag on arrival.
	/// </summary>
	private bool SwipeLevelToLeftAction;
	private bool SwipeLevelToRightAction;
	/// <summary>
	/// Set when a slide starts and cleared only when it finishes; while set it blocks all new input
	/// and stops the wheel spin.
	/// </summary>
	private bool LockControl = false;
	
	GameObject LeftContainer;
	GameObject CentralContainer;
	GameObject RightContainer;
	int LevelCount;
	/// <summary>
	/// Index of the level in the central slot, wrapping around both ends of the active list. Start
	/// assigns it only when the saved selection is non-zero; otherwise it keeps its default of 0.
	/// </summary>
	int CentralContainerNumber;

    // Use this for initialization
    void Start ()
	{
		TouchControl = GameObject.Find("Main Camera").GetComponent<touchControl>();
		content = GameObject.Find("content");	
		myCamera = FindObjectOfType(typeof(Camera)) as Camera;		
		gui_arrow_left = GameObject.Find("gui_arrow_left");
		gui_arrow_right = GameObject.Find("gui_arrow_right");
		gui_checkbox = GameObject.Find("gui_checkbox");
			
		// The containers must exist and be positioned before FillContainer runs, because it reads
		// these fields.
		LeftContainer = new GameObject("LeftContainer");
		CentralContainer = new GameObject("CentralContainer");
		RightContainer = new GameObject("RightContainer");
		
		LeftContainer.transform.parent = content.transform;
		CentralContainer.transform.parent = content.transform;
		RightContainer.transform.parent = content.transform;
		
		LeftContainer.transform.position = LeftContainerPosition;
		CentralContainer.transform.position = CentralContainerPosition;
		RightContainer.transform.position = RightContainerPosition;

		// The lists must be built before LevelCount and FillContainer read them.
		GameSettings.CurrentState.levels = new levels.MahjongLevels();
		GameSettings.CurrentState.levels.initializeLevels();
		
		GameSettings.CurrentState.editor.LoadSettingsFromDisk();
		
		if (GameSettings.CurrentState.gui_switcher2==false) {
			LevelCount = GameSettings.CurrentState.levels.DualLevels.Count;
		}
		else
		{
			LevelCount = GameSettings.CurrentState.levels.SingleLevels.Count;
		}

		// dual side
		if (GameSettings.CurrentState.gui_switcher2==false) {
			// When the saved index is 0, the left slot wraps to the last level, e.g. with 5
			// levels: left 4, centre 0, right 1. This path fills index 1, so it needs at least two
			// levels.
			if (GameSettings.CurrentState.SelectedDualLevelNumber == 0) {
				FillContainer("left", LevelCount-1);
				FillContainer("center", 0);
				FillContainer("right", 1);
			}            
		    else
		    {
				// For a non-zero index the neighbours are tmp-1 and tmp+1, and the right one wraps
				// to 0 at the last level, e.g. with 5 levels and tmp 4: 3, 4, 0.
				int tmp = GameSettings.CurrentState.SelectedDualLevelNumber;
				CentralContainerNumber = tmp;
				FillContainer("left", (tmp-1));
				FillContainer("center", tmp);
				
				if (tmp == LevelCount-1) {
					FillContainer("right", 0);
				}
				else
				{
					FillContainer("right", (tmp+1));
				}
		    }	
		}
		
		// single side
		if (GameSettings.CurrentState.gui_switcher2==true) {
			if (GameSettings.CurrentState.SelectedSingleLevelNumber == 0) {
				FillContainer("left", LevelCount-1);
				FillContainer("center", 0);
				FillContainer("right", 1);
			}            
		    else
		    {
				int tmp = GameSettings.CurrentState.SelectedSingleLevelNumber;
				CentralContainerNumber = tmp;
				FillContainer("left", (tmp-1));
				FillContainer("center", tmp);
				
				if (tmp == LevelCount-1) {
					FillContainer("right", 0);
				}
				else
				{
					FillContainer("right", (tmp+1));
				}
		    }	
		}
		ShowCurrentLevel();

    }
	
	// Update is called once per frame
    void Update()
	{
		// The left arrow starts a slide to the right, which shows the previous level; the right
		// arrow starts a slide to the left, which shows the next. Each plays the opposite arrow's
		// "swipe" animation.
		if (Input.GetMouseButtonDown(0)) {
			 Ray mouseRay = myCamera.ScreenPointToRay(Input.mousePosition);
			 RaycastHit hit; 
			 if(Physics.Raycast(mouseRay, out hit))
				{
					if (hit.collider.gameObject.name == "gui_arrow_left" && LockControl==false)	
					{
						gui_arrow_right.animation.Play("swipe");
						LockControl = true;
						SwipeLevelToRightAction = true;
					}
					
					if (hit.collider.gameObject.name == "gui_arrow_right" && LockControl==false)	
					{
						gui_arrow_left.animation.Play("swipe");
						LockControl = true;
						SwipeLevelToLeftAction = true;
					}
				}
		}
		
		// GetKey stays true on every frame a key is held, but LockControl lets only one slide
		// start until the current one ends.
		if (Input.GetKey(KeyCode.RightArrow) && LockControl==false)	{
			gui_arrow_left.animation.Play("swipe");
			LockControl = true;
			SwipeLevelToLeftAction = true;
		}
		
		if (Input.GetKey(KeyCode.LeftArrow) && LockControl==false)	{
			gui_arrow_right.animation.Play("swipe");
			LockControl = true;
			SwipeLevelToRightAction = true;
		}
		
		// At most one flag can be set at a time, because every start path first requires
		// LockControl to be false and then sets it.
		if (SwipeLevelToRightAction == true) {
			SwipeLevelToRight();
		}
		
		if (SwipeLevelToLeftAction == true) {
			SwipeLevelToLeft();
		}
		
		// Поворот колеса
		if (LockControl == false && GameSettings.CurrentState.gui_switcher2==false) {
			CentralContainer.transform.Rotate(0, 1, 0);
		}

		// Touch swipes count only inside the zone named "TouchZone"; a left swipe shows the next
		// level, as the right arrow does.
		if (TouchControl.touchDetected() == "left" && LockControl == false && TouchControl.touchZoneName == "TouchZone")	
		{
			gui_arrow_left.animation.Play("swipe");
			LockControl = true;
			SwipeLevelToLeftAction = true;
		}

		if (TouchControl.touchDetected() == "right" && LockControl == false && TouchControl.touchZoneName == "TouchZone")	
		{
			gui_arrow_right.animation.Play("swipe");
			LockControl = true;
			SwipeLevelToRightAction = true;
		}
	}
	
	/// <summary>
	/// Moves every slot one place left at SwipeSpeed. MoveTowards never overshoots, so the central
	/// slot lands exactly on LeftContainerPosition and the equality test ends the slide.
	/// </summary>
	private void SwipeLevelToLeft(){
		LeftContainer.transform.position =  Vector3.MoveTowards(LeftContainer.transform.position, LeftPlusContainerPosition, Time.deltaTime * SwipeSpeed);
		CentralContainer.transform.position = Vector3.MoveTowards(CentralContainer.transform.position, LeftContainerPosition, Time.deltaTime * SwipeSpeed);
		RightContainer.transform.position = Vector3.MoveTowards(RightContainer.transform.position, CentralContainerPosition, Time.deltaTime * SwipeSpeed);
		
		if (CentralContainer.transform.position == LeftContainerPosition)
		{
			SwipeLevelToLeftAction = false;
			// The renaming shifts roles, so the old left slot can be found under its new name and
			// destroyed, and the other two slots can be found again under theirs.
			LeftContainer.name = "LeftPlusContainer";
			CentralContainer.name = "LeftContainer";
			RightContainer.name = "CentralContainer";
			
			Destroy(GameObject.Find("LeftPlusContainer"));
		
			LeftContainer = GameObject.Find("LeftContainer");
			CentralContainer = GameObject.Find("CentralContainer");
			
			// уровень в центре
			CentralContainerNumber++;
			if (CentralContainerNumber > (LevelCount-1)) {
					CentralContainerNumber=0;
			}			
			
			int tmp;
			if (CentralContainerNumber == LevelCount-1) {
				tmp=0;
			}
			else
			{
				tmp=(CentralContainerNumber+1);	
			}
	
			// The fresh right slot must be assigned to RightContainer before
			// FillContainer("right", …) reads that field.
			RightContainer = new GameObject("RightContainer");
			RightContainer.transform.position = RightContainerPosition;
			FillContainer("right", tmp);
			RightContainer.transform.parent = content.transform;

			ShowCurrentLevel();			
			LockControl = false;
		}
	}
	
	/// <summary>
	/// Mirror of SwipeLevelToLeft: the slots move right, the old right slot is renamed
	/// RightPlusContainer and destroyed, and the index steps back.
	/// </summary>
	private void SwipeLevelToRight(){
		LeftContainer.transform.position =  Vector3.MoveTowards(LeftContainer.transform.position, CentralContainerPosition, Time.deltaTime * SwipeSpeed);
		CentralContainer.transform.position = Vector3.MoveTowards(CentralContainer.transform.position, RightContainerPosition, Time.deltaTime * SwipeSpeed);
		RightContainer.transform.position = Vector3.MoveTowards(RightContainer.transform.position, RightPlusContainerPosition, Time.deltaTime * SwipeSpeed);
		
		if (CentralContainer.transform.position == RightContainerPosition)
		{
			SwipeLevelToRightAction = false;
			LeftContainer.name = "CentralContainer";
			CentralContainer.name = "RightContainer";
			RightContainer.name = "RightPlusContainer";
			
			Destroy(GameObject.Find("RightPlusContainer"));
		
			CentralContainer = GameObject.Find("CentralContainer");
			RightContainer = GameObject.Find("RightContainer");
			
			// уровень в центре
			CentralContainerNumber--;
			if (CentralContainerNumber < 0) {
					CentralContainerNumber=LevelCount-1;
			}
			
			int tmp;

			if (CentralContainerNumber==0) {
				tmp=LevelCount-1;
			}
			else
			{
				tmp=(CentralContainerNumber-1);	
			}
	
			LeftContainer = new GameObject("LeftContainer");
			LeftContainer.transform.position = LeftContainerPosition;	
			FillContainer("left", tmp);
			LeftContainer.transform.parent = content.transform;

			ShowCurrentLevel();			
			LockControl = false;
		}
	}
	
	/// <summary>
	/// Builds the level at levelNumber of the active list into the slot that side names. side must
	/// be "left", "center" or "right", or nothing is built, and levelNumber must be a valid index
	/// of that list.
	/// </summary>
	private void FillContainer(string side, int levelNumber){
		
		if (GameSettings.CurrentState.gui_switcher2==false) {
			if (side == "left"){
            	GameObject.Find("Main Camera").GetComponent<startNewGame>().LevelToContainer(LeftContainer, GameSettings.CurrentState.levels.DualLevels[levelNumber].fileName, levelNumber, "dual");
			}
			
			if (side == "center"){
            	GameObject.Find("Main Camera").GetComponent<startNewGame>().LevelToContainer(CentralContainer, GameSettings.CurrentState.levels.DualLevels[levelNumber].fileName, levelNumber, "dual");
			}
			
			if (side == "right"){
            	GameObject.Find("Main Camera").GetComponent<startNewGame>().LevelToContainer(RightContainer, GameSettings.CurrentState.levels.DualLevels[levelNumber].fileName, levelNumber, "dual");
			}		
		}
		
		if (GameSettings.CurrentState.gui_switcher2==true) {
			if (side == "left"){
            	GameObject.Find("Main Camera").GetComponent<startNewGame>().LevelToContainer(LeftContainer, GameSettings.CurrentState.levels.SingleLevels[levelNumber].fileName, levelNumber, "single");
			}
			
			if (side == "center"){
            	GameObject.Find("Main Camera").GetComponent<startNewGame>().LevelToContainer(CentralContainer, GameSettings.CurrentState.levels.SingleLevels[levelNumber].fileName, levelNumber, "single");
			}
			
			if (side == "right"){
            	GameObject.Find("Main Camera").GetComponent<startNewGame>().LevelToContainer(RightContainer, GameSettings.CurrentState.levels.SingleLevels[levelNumber].fileName, levelNumber, "single");
			}		
		}
	}
	
	/// <summary>
	/// Writes the centred level back into GameSettings and saves it, since Start reloads the saved
	/// settings, so the next Start opens on it. The label is
	/// 1-based, e.g. "3 / 10".
	/// </summary>
	private void ShowCurrentLevel(){
		if (GameSettings.CurrentState.gui_switcher2==false) {	
			CurrentLevelNumberMesh.GetComponent<TextMesh>().text = (CentralContainerNumber+1) + " / " + LevelCount;
			CurrentLevelName.GetComponent<TextMesh>().text = (CentralContainerNumber+1).ToString();
			
			GameSettings.CurrentState.SelectedDualLevelFile = GameSettings.CurrentState.levels.DualLevels[CentralContainerNumber].fileName;
			GameSettings.CurrentState.SelectedDualLevelNumber = CentralContainerNumber;
			
			// The checkbox is shown, with its "Check" animation, only for a solved level and
			// hidden otherwise, so it never carries over from the previous level.
			if (GameSettings.CurrentState.levels.DualLevels[CentralContainerNumber].solved == true) {
				gui_checkbox.SetActive(true);
				gui_checkbox.animation.Play("Check");

			}
			else
			{
				gui_checkbox.SetActive(false);
			}
		}
		
		if (GameSettings.CurrentState.gui_switcher2==true) {	
			CurrentLevelNumberMesh.GetComponent<TextMesh>().text = (CentralContainerNumber+1) + " / " + LevelCount;
			CurrentLevelName.GetComponent<TextMesh>().text = (CentralContainerNumber+1).ToString();
			
			GameSettings.CurrentState.SelectedSingleLevelFile = GameSettings.CurrentState.levels.SingleLevels[CentralContainerNumber].fileName;
			GameSettings.CurrentState.SelectedSingleLevelNumber = CentralContainerNumber;
			
			if (GameSettings.CurrentState.levels.SingleLevels[CentralContainerNumber].solved == true) {
				gui_checkbox.SetActive(true);
				gui_checkbox.animation.Play("Check");

			}
			else
			{
				gui_checkbox.SetActive(false);
			}
		}
		GameSettings.CurrentState.editor.SaveSettingsToDisk();
	}	

}
