/*
 * Runs one round of a tile-matching game on a 3D level. Start picks the skybox and lighting from
 * gui_switcher1 and the level scale from gui_switcher2 and the map flag. It then builds the level
 * through currentLevel, rebuilding until at least one free pair exists. Update reads taps and
 * swipes from touchControl on the main camera, raycasts taps to blocks or buttons, and turns the
 * level container between its front and back sides. Tapping two removable blocks of the same tile
 * type removes them, and the calcFreePair flag makes the next Update refresh the counters and call
 * isGameOver. The on-screen TextMesh strings double as game state, because isGameOver and the help
 * button compare them with "0".
 */
using UnityEngine;
using System.Collections;

public class levelBuild : MonoBehaviour 
{
	public static levelBuild Instance { get; private set; }

	public GameObject AdMobInterstitital;
	public GameObject youWinMessage;
	public GameObject winOnMapMessage;
	public GameObject youLooseMessage;
	public GameObject levelExitMessage;
	public GameObject transparentLock;
	public GameObject shuffleIcon;
	public GameObject Gestures;
	
	Texture greenTexture;
	Texture blueTexture;


	public killBlock KillBlock;
	public GameObject ButtonClickSound;
	public GameObject BlockSelectSound;
	public GameObject RotateSound;
	public GameObject RemoveSound;

	/// <summary>
	/// Scale factor of the level, taken in Start from the selected level or the map settings;
	/// passed to currentLevel and used to scale the selection marker.
	/// </summary>
	float localSize = 1f; 
	Camera myCamera;
	GameObject LevelContainer;
	currentLevel LoadedLevel;
	GameObject select;
	/// <summary>
	/// Selection state for the pair being built: slot 0 is the first tapped block and slot 1 the
	/// second. Numbers are indices into LoadedLevel.blocksOnLevel, IDs are tile types and coords
	/// hold {x, y, z}. countOfSelection goes 0, 1, 2 and returns to 0 once a pair is removed.
	/// </summary>
	int[] selectedBlocksNumbers = new int[2];
	int[] selectedBlocksIDs = new int[2];
	int countOfSelection = 0;
	int[][] selectedBlocksCoords = new int[2][];
	TextMesh freePairText;
	TextMesh blockCountText;
	TextMesh shuffleCountText;
	public TextMesh timeText;
	public bool calcFreePair;
	GameObject buttons;
	GameObject directLight;
	/// <summary>
	/// Shuffles left; each shuffle decrements it and writes it to shuffleCountText, which
	/// isGameOver reads.
	/// </summary>
	int shuffleCount = 3;
	/// <summary>
	/// Set false at the end of Start so that the first Update plays the ShowMenu animation once.
	/// </summary>
	bool menuShowed = true;
	bool pyramidRotating = false;
	bool shuffling = false;

	/// <summary>
	/// These guards make each message be instantiated only once, even though GameWin or GameLoose
	/// stays true; the exit flag is cleared again by closeLevelExitMessage.
	/// </summary>
	bool LooseMessageShowed = false;
	bool WinMessageShowed = false;
	bool levelExitMessageShowed = false;
	/// <summary>
	/// Fill position for currentPair in showFreePair; reset to 0 after each use.
	/// </summary>
	int iteration = 0;
	/// <summary>
	/// Latches the first outcome so later isGameOver calls change nothing.
	/// </summary>
	bool gameIsOver = false;
	bool GameWin = false;
	bool GameLoose = false;
	FreePair[] currentPair = new FreePair[2];
	
	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// gui_switcher1 chooses one of two looks: the green skybox texture, or the blue one with
		// recoloured directional and point lights.
		if(!GameSettings.CurrentState.gui_switcher1)
		{
			greenTexture = Resources.Load<Texture>("textures/texture");
			GameObject.Find("skyBox").renderer.material.SetTexture(0,greenTexture);
			GameObject.Find("skyBox").transform.localEulerAngles = new Vector3(0,0,284);
		}
		if(GameSettings.CurrentState.gui_switcher1)
		{
			blueTexture = Resources.Load<Texture>("textures/texture2");
			GameObject.Find("skyBox").renderer.material.SetTexture(0,blueTexture);
			GameObject.Find("skyBox").transform.localEulerAngles = new Vector3(0,0,67);
			GameObject.Find("Directional light").light.intensity = 0.62f;
			GameObject.Find("Directional light").light.color = new Vector4(223/255f,184/255f,64/255f,255/255f);
			GameObject.Find("Point light").light.intensity = 0.94f;
			GameObject.Find("Point light").light.color = new Vector4(79/255f,100/255f,234/255f,255/255f);
		}

		// When gui_switcher2 is false a dual level is used and the gesture hint is shown; when
		// true a single level is used. In both cases a map game takes its size from
		// StaticSettingsForMap instead of the level table.
		if(!GameSettings.CurrentState.gui_switcher2)
		{
			Gestures.SetActive(true);
			int SelectedDualLevelNumber = GameSettings.CurrentState.SelectedDualLevelNumber;
			Debug.Log(SelectedDualLevelNumber.ToString());
			
			if(StaticSettingsForMap.MapGame == false)
			{
				localSize = GameSettings.CurrentState.levels.DualLevels[SelectedDualLevelNumber].size;
			}
			if(StaticSettingsForMap.MapGame == true)
			{
				localSize = StaticSettingsForMap.size;
			}
		}
		
		if(GameSettings.CurrentState.gui_switcher2)
		{
			int SelectedSingleLevelNumber = GameSettings.CurrentState.SelectedSingleLevelNumber;

			if(StaticSettingsForMap.MapGame == false)
			{
				localSize = GameSettings.CurrentState.levels.SingleLevels[SelectedSingleLevelNumber].size;
			}
			if(StaticSettingsForMap.MapGame == true)
			{
				localSize = StaticSettingsForMap.size;
			}
		}

		// The level is built before LevelContainer and the text meshes are looked up.
		// buildLevelWithoutNull rebuilds until countFreePair is nonzero, so play starts with at
		// least one move.
		myCamera = (Camera)FindObjectOfType(typeof(Camera));
		LoadedLevel = new currentLevel();
		LoadedLevel.localSize = localSize;
		LoadedLevel.readLevelFromAssets();

		buildLevelWithoutNull();

		LevelContainer = GameObject.Find("LevelContainer");
		select = Resources.Load<GameObject>("blocks/select");
		freePairText = GameObject.Find("freePairText").GetComponent<TextMesh>();
		blockCountText = GameObject.Find("blockCountText").GetComponent<TextMesh>();
		shuffleCountText = GameObject.Find("shuffleCountText").GetComponent<TextMesh>();
		timeText = GameObject.Find("time").GetComponent<TextMesh>();
		freePairText.text = LoadedLevel.countFreePair().ToString();
		blockCountText.text = LoadedLevel.blocksCount.ToString();
		shuffleCountText.text = shuffleCount.ToString();

		buttons = GameObject.Find("buttons");

		directLight = GameObject.Find("Directional light");
		menuShowed = false;
	}

	void Update() 
	{
		// Sampled once per frame; block taps and the shuffle button are ignored while the turn
		// animation plays.
		pyramidRotating =  LevelContainer.animation.isPlaying;

		if(GameWin == true && !WinMessageShowed)
		{
			showWinMessage();
			WinMessageShowed = true;
		}
		if(GameLoose == true && !LooseMessageShowed)
		{
			showLooseMessage();
			LooseMessageShowed = true;
		}
		calcTime();

		// Set by tapBlock when a pair is removed. isGameOver must run after both texts are
		// refreshed, because it reads them.
		if(calcFreePair)
		{
			freePairText.text = LoadedLevel.countFreePair().ToString();
			blockCountText.text = LoadedLevel.blocksCount.ToString();
			isGameOver();
			calcFreePair = false;
		}

		if(!menuShowed)
		{
			showMenu();
		}
		// Escape is ignored once a win or loss message is up.
		if(Input.GetKeyDown(KeyCode.Escape)&& !LooseMessageShowed && !WinMessageShowed)
		{
			showLevelExitMessage();
		}

		if(GameObject.Find("Main Camera").GetComponent<touchControl>().touchDetected() == "tap")
		{
			// Only the first touch is used for the raycast.
			Ray ray = myCamera.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider.gameObject.name == "Gestures")
				{
					Gestures.SetActive(false);
				}
				if(hit.collider.gameObject.tag == "block" && pyramidRotating == false)
				{
					tapBlock(hit.collider.gameObject);
					freePairText.text = LoadedLevel.countFreePair().ToString();
				}
				if(hit.collider.gameObject.name == "menu_button")
				{
					if(PlayerPrefs.GetInt("Sound") == 1)
					{
						ButtonClickSound.audio.Play();
					}
					showLevelExitMessage();
				}
				if(hit.collider.gameObject.name == "shuffle_button"  && pyramidRotating == false)
				{
					if(PlayerPrefs.GetInt("Sound") == 1)
					{
						ButtonClickSound.audio.Play();
					}
					StartCoroutine(SuperShuffle());
				}
				if(hit.collider.gameObject.name == "help_button")
				{
					if(PlayerPrefs.GetInt("Sound") == 1)
					{
						ButtonClickSound.audio.Play();
					}

					// Help only highlights a pair when the shown free-pair count is not "0".
					if(freePairText.text != "0")
					{
						showFreePair();
					}
				}
			}
		}

		// Swipes turn the level only in dual levels. Either direction flips currentSide between
		// front and back; the direction only picks which animation clip plays.
		if(!GameSettings.CurrentState.gui_switcher2)
		{
			if(GameObject.Find("Main Camera").GetComponent<touchControl>().touchDetected() == "left")
			{
				if(LoadedLevel.currentSide == "front")
				{
					LevelContainer.animation.Play("rotateToBackLeft");
					if(PlayerPrefs.GetInt("Sound") == 1)
					{
						RotateSound.audio.Play();
					}
					LoadedLevel.currentSide = "back";
				}
				else
				{
					LevelContainer.animation.Play("rotateToFrontLeft");
					if(PlayerPrefs.GetInt("Sound") == 1)
					{
						RotateSound.audio.Play();
					}
					LoadedLevel.currentSide = "front";
				}
			}
			if(GameObject.Find("Main Camera").GetComponent<touchControl>().touchDetected() == "right")
			{
				if(LoadedLevel.currentSide == "front")				
				{
					LevelContainer.animation.Play("rotateToBackRight");
					if(PlayerPrefs.GetInt("Sound") == 1)
					{
						RotateSound.audio.Play();
					}
					LoadedLevel.currentSide = "back";
				}
				else
				{
					LevelContainer.animation.Play("rotateToFrontRight");
					if(PlayerPrefs.GetInt("Sound") == 1)
					{
						RotateSound.audio.Play();
					}
					LoadedLevel.currentSide = "front";
				}
			}
		}
	}

	/// <summary>
	/// Win: no blocks left. Loss: no free pair while blocks remain, and either at most one
	/// available block or no shuffles left. The checks compare the displayed strings, so a stale
	/// text gives a stale verdict.
	/// </summary>
	public void isGameOver()
	{
		if(!gameIsOver)
		{
			if(blockCountText.text == "0")
			{
				GameWin = true;
				gameIsOver = true;
			}
			if(freePairText.text == "0" && LoadedLevel.availableBlocksCount <= 1 && blockCountText.text != "0" && !shuffling)
			{
				GameLoose = true;
				gameIsOver = true;
			}
			if(freePairText.text == "0" && shuffleCountText.text == "0" && blockCountText.text != "0" && !shuffling)
			{
				GameLoose = true;
				gameIsOver = true;
			}
		}
	}

	/// <summary>
	/// Takes the first two entries of FreeBlocks marked free and records the side each can be
	/// removed from; when both checks pass, "front" wins because it is assigned last.
	/// </summary>
	void showFreePair()
	{
		foreach(FreePair fp in LoadedLevel.FreeBlocks)
		{
			if(fp.free)
			{
				if(LoadedLevel.checkRemoveFromBack(fp.x, fp.y, fp.z))
				{
					fp.position = "back";
				}
				if(LoadedLevel.checkRemoveFromFront(fp.x, fp.y, fp.z))
				{
					fp.position = "front";
				}
				currentPair[iteration] = fp;
				iteration++;
			}
			if(iteration == 2)
			break;
		}
		
		iteration = 0;

		// If either block of the pair is removable from the side now facing the camera, both are
		// highlighted at once. Otherwise the level turns to the other side and the highlight waits
		// for the coroutine.
		if((currentPair[0].position == LoadedLevel.currentSide)|(currentPair[1].position == LoadedLevel.currentSide))
		{
			currentPair[0].block.AddComponent("showPair");
			currentPair[1].block.AddComponent("showPair");
		}
		else
		{
			if(LoadedLevel.currentSide == "front")
			{
				LevelContainer.animation.Play("rotateToBackRight");
				LoadedLevel.currentSide = "back";
			}
			else
			{
				LevelContainer.animation.Play("rotateToFrontRight");
				LoadedLevel.currentSide = "front";
			}
			StartCoroutine(showFreePairOnOtherSide());
		}
	}

	IEnumerator showFreePairOnOtherSide()
	{
		// Highlights the pair 0.5 s after the turn was started.
		yield return new WaitForSeconds(0.5f);
		currentPair[0].block.AddComponent("showPair");
		currentPair[1].block.AddComponent("showPair");
	}

	/// <summary>
	/// Both variants appear at the same spot and angle and enable transparentLock; a map game uses
	/// its own message prefab.
	/// </summary>
	void showWinMessage()
	{
		if(StaticSettingsForMap.MapGame == false)
		{
			Instantiate(youWinMessage, new Vector3(0, 4.2f, 0), Quaternion.Euler(84,0,0));
			transparentLock.SetActive(true);
		}
		if(StaticSettingsForMap.MapGame == true)
		{
			Instantiate(winOnMapMessage, new Vector3(0, 4.2f, 0), Quaternion.Euler(84,0,0));
			transparentLock.SetActive(true);
		}

	}

	void showLooseMessage()
	{
		Instantiate(youLooseMessage, new Vector3(0, 4.2f, 0), Quaternion.Euler(84,0,0));
		transparentLock.SetActive(true);
	}

	void showLevelExitMessage()
	{
		if(!levelExitMessageShowed)
		{
			GameObject clone = Instantiate(levelExitMessage, new Vector3(0, 4.2f, 0), Quaternion.Euler(84,0,0)) as GameObject;
			// Named so that closeLevelExitMessage can find and destroy it.
			clone.name = "levelExitMessage";
			transparentLock.SetActive(true);
			levelExitMessageShowed = true;
		}
	}

	/// <summary>
	/// Undoes showLevelExitMessage: removes the dialog, releases transparentLock and lets the
	/// dialog be shown again.
	/// </summary>
	public void closeLevelExitMessage()
	{
		Destroy(GameObject.Find("levelExitMessage"));
		transparentLock.SetActive(false);
		levelExitMessageShowed = false;
	}

	/// <summary>
	/// Advances the two-step selection for a tapped block that checkRemovePossibility allows;
	/// rejected blocks leave the selection as it was.
	/// </summary>
	void tapBlock(GameObject tapedBlock)
	{
		// Block names are split on underscores. Field 1 is the layer y, 3 is z, 5 is x, 6 is the
		// tile type and 7 is the index into blocksOnLevel. For example, "y_2_z_4_x_7_3_15" gives
		// y=2, z=4, x=7, type 3 and index 15.
		string[] tempTapedBlockName = tapedBlock.name.Split("_".ToCharArray());
		int x = int.Parse(tempTapedBlockName[5]);

		int y = int.Parse(tempTapedBlockName[1]);
		int z = int.Parse(tempTapedBlockName[3]);
		int id = int.Parse(tempTapedBlockName[6]);
		int blockNumberInArray = int.Parse(tempTapedBlockName[7]);

		if(LoadedLevel.checkRemovePossibility(x, y, z))
		{
			if(countOfSelection == 0)
			{
				if(PlayerPrefs.GetInt("Sound") == 1)
				{
					BlockSelectSound.audio.Play();
				}
				selectedBlocksNumbers[0] = blockNumberInArray;
				selectedBlocksIDs[0] = id;
				selectedBlocksCoords[0] = new int[] {x, y, z};
				countOfSelection = 1;
				drawSelection(blockNumberInArray);
			}
			else
			{
				if(countOfSelection == 1)
				{
					// A different tile type replaces the first selection and moves the highlight.
					// Because selectedBlocksNumbers[0] is updated here, the next test fails for
					// this same tap, so a replacing tap never completes a pair.
					if(id != selectedBlocksIDs[0])
					{
						if(PlayerPrefs.GetInt("Sound") == 1)
						{
							BlockSelectSound.audio.Play();		
						}
						undrawSelection(selectedBlocksNumbers[0]);
						selectedBlocksNumbers[0] = blockNumberInArray;
						selectedBlocksIDs[0] = id;
						drawSelection(blockNumberInArray);

						selectedBlocksCoords[0] = new int[] {x, y, z};
					}
					// Same tile type on a different block completes the pair. Tapping the selected
					// block again matches neither branch and does nothing. Reaching 2 falls
					// straight into the removal below within the same tap.
					if((id == selectedBlocksIDs[0])&&(blockNumberInArray != selectedBlocksNumbers[0]))
					{
						if(PlayerPrefs.GetInt("Sound") == 1)
						{
							BlockSelectSound.audio.Play();		
						}
						countOfSelection = 2;
						selectedBlocksNumbers[1] = blockNumberInArray;
						selectedBlocksIDs[1] = id;
						selectedBlocksCoords[1] = new int[] {x, y, z};
					}
				}
				if(countOfSelection == 2)
				{
					if(PlayerPrefs.GetInt("Sound") == 1)
					{
						RemoveSound.audio.Play();
					}
					calcFreePair = true;
					// The GameObjects are read before their blocksOnLevel slots are set to null,
					// then the blocks are removed from the level grid by their coordinates.
					GameObject block1 = LoadedLevel.blocksOnLevel[selectedBlocksNumbers[0]];
					GameObject block2 = LoadedLevel.blocksOnLevel[selectedBlocksNumbers[1]];
					LoadedLevel.blocksOnLevel[selectedBlocksNumbers[0]] = null;
					LoadedLevel.blocksOnLevel[selectedBlocksNumbers[1]] = null;

					LoadedLevel.removeBlock(selectedBlocksCoords[0][0],selectedBlocksCoords[0][1],selectedBlocksCoords[0][2]);
					LoadedLevel.removeBlock(selectedBlocksCoords[1][0],selectedBlocksCoords[1][1],selectedBlocksCoords[1][2]);

					
					// Destruction waits 0.5 s. The colliders are turned off at once so the dying
					// blocks can't be tapped again while killBlock runs on them.
					Destroy(block1,0.5f);
					Destroy(block2,0.5f);

					block1.transform.collider.enabled = false;
					block2.transform.collider.enabled = false;

					block1.AddComponent("killBlock");
					block2.AddComponent("killBlock");
	
					countOfSelection = 0;
				}
			}
		}
	}

	IEnumerator calcFreePairDelay()
	{
		// Raises calcFreePair after 0.5 s, for a recount on a later Update.
		yield return new WaitForSeconds(0.5f);
		calcFreePair = true;
	}

	void drawSelection(int blockNumber)
	{
		Transform block = LoadedLevel.blocksOnLevel[blockNumber].transform;
		// The marker is parented to the block and named "select" so undrawSelection can find it
		// with FindChild. Its prefab scale is multiplied by localSize to match the block size.
		GameObject clone = Instantiate(select, block.position, block.rotation) as GameObject;
		clone.transform.localScale = new Vector3(clone.transform.localScale.x * localSize, clone.transform.localScale.y * localSize, clone.transform.localScale.z * localSize);
		clone.transform.parent = block.transform;
		clone.name = "select";
	}

	void undrawSelection(int blockNumber)
	{
		Transform block = LoadedLevel.blocksOnLevel[blockNumber].transform;
		Destroy(block.transform.FindChild("select").gameObject);
	}

	void Shuffle()
	{
		// Same steps as SuperShuffle, but at once and without the icon, lock or wait.
		if(shuffleCount > 0 )
		{
			GameObject.Find("pyramid").transform.localScale = new Vector3(1,1,1);
			buildLevelWithoutNull();
			freePairText.text = LoadedLevel.countFreePair().ToString();
			shuffling = true;
			shuffleCount--;
			shuffleCountText.text = shuffleCount.ToString();
			shuffling = false;
		}
	}

	IEnumerator SuperShuffle()
	{
		// Does nothing when no shuffles are left. The 0.1 s wait lets the icon and lock show
		// before the rebuild, which runs within one frame.
		if(shuffleCount > 0 )
		{
			shuffleIcon.SetActive(true);
			transparentLock.SetActive(true);
			yield return new WaitForSeconds(0.1f);
			GameObject.Find("pyramid").transform.localScale = new Vector3(1,1,1);
			buildLevelWithoutNull();
			freePairText.text = LoadedLevel.countFreePair().ToString();
			shuffling = true;
			shuffleCount--;
			shuffleCountText.text = shuffleCount.ToString();
			shuffling = false;
			transparentLock.SetActive(false);
			shuffleIcon.SetActive(false);

		}
	}

	/// <summary>
	/// One rebuild attempt: resets the pyramid scale and the selection, clears and rebuilds the
	/// blocks and returns the new free-pair count. The selection is cleared because its indices
	/// point into the old blocksOnLevel.
	/// </summary>
	int ServiceShuffle()
	{
		GameObject.Find("pyramid").transform.localScale = new Vector3(1,1,1);
		countOfSelection = 0;
		selectedBlocksNumbers[0] = 0;
		selectedBlocksNumbers[1] = 0;
		selectedBlocksIDs[0] = 0;
		selectedBlocksIDs[1] = 0;
		LoadedLevel.clearBlocksOnScene();
		LoadedLevel.buildLevel();
		return LoadedLevel.countFreePair();
	}

	void showMenu()
	{
		buttons.animation.Play("ShowMenu");
		menuShowed = true;
	}
	
	void buildLevelWithoutNull()
	{
		// Repeats ServiceShuffle until the rebuilt level has at least one free pair.
		while(ServiceShuffle() == 0)
		{
			Debug.Log("РЕБИЛД");
		}
	}
	
	/// <summary>
	/// Splits the time since level load into whole hours, minutes and seconds. For 3725.4 s: hours
	/// = 1, minutes = 62 - 60 = 2, seconds = 3725 - 120 - 3600 = 5, shown as "01:02:05".
	/// </summary>
	void calcTime()
	{
		float seconds;
		float minutes;
		float hours = Mathf.Floor(Time.timeSinceLevelLoad / 3600);
		minutes = (Mathf.Floor(Time.timeSinceLevelLoad / 60))-hours*60;
		seconds = (Mathf.Floor(Time.timeSinceLevelLoad))-minutes*60-hours*3600;
		timeText.text = hours.ToString("00")+":"+minutes.ToString("00")+":"+seconds.ToString("00");
	}

	void rotateDirectLight()
	{
		// Each call adds 0.2 degrees about y, keeping x at 42 and z at 5.
		float speed = 0.2f;
		float temp = directLight.transform.eulerAngles.y;
		directLight.transform.eulerAngles = new Vector3(42,temp+speed,5);
	}
}
