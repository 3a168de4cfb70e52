using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class currentLevel {

	public GameObject LevelContainer;

	// Размер игрового поля
	public float LevelSizeY;
	public float LevelSizeZ;
	public float LevelSizeX;

	// Масштаб блоков
	public float ySize = 0.306f;
	public float zSize = 0.937f;
	public float xSize = 0.669f;

	// Расстояние между блоками по осям
	public float ySpace = 1e-3f;
	public float zSpace = 1e-3f;
	public float xSpace = 1e-3f;

	// Текущая сторона пирамиды
	public string currentSide = "front";

	public int blocksCount;
	public int availableBlocksCount;

	// Имя уровня
	public string LevelName;

	// Количество уровней
	public int LayerCount;

	// Сдвиг уровней: 0 - без сдвига, 1 - к ближней углу по x , 2 - от ближнего угла по z, 3 - к дальнему углу по x, 4 - от дальнего угла по z
	public int[] LayerShift;

	// Размерность каждого уровня
	public int[] LayerZ;
	public int[] LayerX;

	// Максимальная длина уровней
	public int MaxLayerZ;
	public int MaxLayerX;

	// Матрица блоков
	public int[][,] LevelMatrix;

	// Блоки в игровом поле
	public GameObject[] blocksOnLevel;

	// Список доступных (свободных и видимых) блоков
	public List<FreePair> FreeBlocks;

	private TextAsset levelFile;

	/// <summary>
	/// выбранные пары, для сравнения
	/// </summary>
	public Dictionary<int, int> freePair = new Dictionary<int,int>();

	public float localSize = 1;

	/// <summary>
	/// Debug
	/// </summary>
	public void levelPositionDebug(){
		Debug.Log("Level Size Y: " + LevelSizeY);
		Debug.Log("Level Size Z: " + LevelSizeZ);
		Debug.Log("Level Size X: " + LevelSizeX);
		Debug.Log("Block Y Size: " + ySize);
		Debug.Log("Block Z Size: " + zSize);
		Debug.Log("Block X Size: " + xSize);
		Debug.Log("Block Y Space: " + ySpace);
		Debug.Log("Block Z Space: " + zSpace);
		Debug.Log("Block X Space: " + xSpace);
		
		Debug.Log("Max Layer Z: " + MaxLayerZ);
		Debug.Log("Max Layer X: " + MaxLayerX);
	}

	/// <summary>
	/// Читаем уровень из файла
	/// </summary>
	public void readLevelFromAssets(){
		
		if (!GameSettings.CurrentState.gui_switcher2){
			if (StaticSettingsForMap.MapGame){
				levelFile = Resources.Load("Levels/" + StaticSettingsForMap.SelectedDualLevelFile) as TextAsset;
			} else {
				levelFile = Resources.Load("Levels/"+GameSettings.CurrentState.SelectedDualLevelFile) as TextAsset;	
			}
		} 
		
		if (GameSettings.CurrentState.gui_switcher2){
			if (StaticSettingsForMap.MapGame){
				levelFile = Resources.Load("Levels/" + StaticSettingsForMap.SelectedSingleLevelFile) as TextAsset;
			} else {
				levelFile = Resources.Load("Levels/"+GameSettings.CurrentState.SelectedSingleLevelFile) as TextAsset;	
			}
		} 
		
		// The file lists the name, then the layer count, then for each layer its Z rows, X columns
		// and shift type, followed by Z rows of X digits. Rows are split on '\n' only.
		string[] levelRows = levelFile.text.Split("\n".ToCharArray());
		// Название уровня
		LevelName = 	levelRows[0];		
		// Количество слоев
		LayerCount = 	int.Parse(levelRows[1]); 
		// Высчитываем позицию по y для последнего слоя
		LevelSizeY = ((ySize + ySpace) * LayerCount - ySpace) / 2f;

		LayerZ = 		new int[LayerCount];
		LayerX = 		new int[LayerCount];
		LayerShift = 	new int[LayerCount];
		
	
		// Rows 0 and 1 hold the name and layer count, so per-layer data starts at row 2.
		int rowCounter = 2;

		LevelMatrix = new int[LayerCount][,];

		// Перебираем все слои и заполняем матрицу уровня
		for (int i = 0; i < LayerCount; i++){
		
			LayerZ[i] = int.Parse(levelRows[rowCounter]);
			// MaxLayerZ, MaxLayerX and blocksCount are only ever increased here and never reset.
			// Call this once per fresh instance.
			if (MaxLayerZ < LayerZ[i]) MaxLayerZ = LayerZ[i];
			rowCounter++;
		
			LayerX[i] = int.Parse(levelRows[rowCounter]); 
			if (MaxLayerX < LayerX[i]) MaxLayerX = LayerX[i];
			rowCounter++;
			
			LayerShift[i] = int.Parse(levelRows[rowCounter]);
			rowCounter++;
			
			LevelMatrix[i] = new int[LayerZ[i], LayerX[i]];
		
			for (int y = 0; y < LayerZ[i] ; y++){
				for (int z = 0; z < LayerX[i]; z++){
					
					// Each cell must be a single digit, or int.Parse throws. Only the first X
					// characters are read, so a trailing '\r' is ignored. Only a 1 counts as a
					// block.
					LevelMatrix[i][y,z] = int.Parse(levelRows[rowCounter].Substring(z, 1));
					
					if (LevelMatrix[i][y,z] == 1) blocksCount++;
					
				}
			
			rowCounter++;
			}
		}
		
		// These are half-extents of the widest layer, used to centre the grid. For example,
		// MaxLayerX = 4 gives (0.670 * 4 - 0.001) / 2 = 1.3395.
		LevelSizeZ = ((zSize + zSpace) * MaxLayerZ - zSpace) / 2f; 
		LevelSizeX = ((xSize + xSpace) * MaxLayerX - xSpace) / 2f;
		
	}
	
	/// <summary>
	/// Строим юровень
	/// 
	/// </summary>
	public void buildLevel(){
		
		// The array is sized from blocksCount, so readLevelFromAssets must run before this.
		blocksOnLevel = new GameObject[blocksCount];
		
		// Получаем ссылку на игровое поле
		LevelContainer = GameObject.Find("pyramid");
		LevelContainer.transform.position = new Vector3 (0, 0, 0);
		
		// Начальное смещение
		float startX = -(LevelSizeX) + xSize / 2.0f;
		float startY = -(LevelSizeY) + ySize / 2.0f;
		float startZ = LevelSizeZ - zSize / 2.0f;
		
		float shiftX = 0;
		float shiftY = 0;
		float shiftZ = 0;
		
		float dX = 0;
		float dY = 0;
		float dZ = 0;
		
		// Номер блока
		int n = 1;
		
		// There are 40 slots so that a tile type indexes its prefab directly, as in blocks/1 to
		// blocks/39. Slot 0 stays empty.
		GameObject[] availableBlocks = new GameObject[40];
		
		int[] blockType = new int[blocksCount];
		
		// The index steps by two and writes the same type into both slots, so every type appears
		// an even number of times. An odd blocksCount makes i+1 run past the end.
		for (int i = 0; i < blocksCount; i++, i++){
			int tmp;
			if (!GameSettings.CurrentState.gui_switcher2){
				// Unity's int Random.Range excludes the upper bound, so this gives types 1 to 38,
				// or 1 to 19 in the other mode.
				tmp = UnityEngine.Random.Range(1, 39);	
			} else {
				tmp = UnityEngine.Random.Range(1, 20);					
			}
			blockType[i] = tmp;
			blockType[i+1] = tmp;
		}
		
		// The rotation is cleared before placing, so positions are laid out unrotated. The back
		// side is flipped again after building.
		if (currentSide == "back"){
			LevelContainer.transform.eulerAngles = new Vector3(0, 0, 0);
		}
		
		// The shuffle runs after pairing, so it only moves pairs around and keeps every type count
		// even.
		RandomizeArray(blockType);
		// загрузка объектов
		availableBlocks[1] = Resources.Load <GameObject>("blocks/1");
		availableBlocks[2] = Resources.Load <GameObject>("blocks/2");
		availableBlocks[3] = Resources.Load <GameObject>("blocks/3");
		availableBlocks[4] = Resources.Load <GameObject>("blocks/4");
		availableBlocks[5] = Resources.Load <GameObject>("blocks/5");
		availableBlocks[6] = Resources.Load <GameObject>("blocks/6");
		availableBlocks[7] = Resources.Load <GameObject>("blocks/7");
		availableBlocks[8] = Resources.Load <GameObject>("blocks/8");
		availableBlocks[9] = Resources.Load <GameObject>("blocks/9");
		availableBlocks[10] = Resources.Load <GameObject>("blocks/10");
		
		availableBlocks[11] = Resources.Load <GameObject>("blocks/11");
		availableBlocks[12] = Resources.Load <GameObject>("blocks/12");
		availableBlocks[13] = Resources.Load <GameObject>("blocks/13");
		availableBlocks[14] = Resources.Load <GameObject>("blocks/14");
		availableBlocks[15] = Resources.Load <GameObject>("blocks/15");
		availableBlocks[16] = Resources.Load <GameObject>("blocks/16");
		availableBlocks[17] = Resources.Load <GameObject>("blocks/17");
		availableBlocks[18] = Resources.Load <GameObject>("blocks/18");
		availableBlocks[19] = Resources.Load <GameObject>("blocks/19");
		availableBlocks[20] = Resources.Load <GameObject>("blocks/20");

		availableBlocks[21] = Resources.Load <GameObject>("blocks/21");
		availableBlocks[22] = Resources.Load <GameObject>("blocks/22");
		availableBlocks[23] = Resources.Load <GameObject>("blocks/23");
		availableBlocks[24] = Resources.Load <GameObject>("blocks/24");
		availableBlocks[25] = Resources.Load <GameObject>("blocks/25");
		availableBlocks[26] = Resources.Load <GameObject>("blocks/26");
		availableBlocks[27] = Resources.Load <GameObject>("blocks/27");
		availableBlocks[28] = Resources.Load <GameObject>("blocks/28");
		availableBlocks[29] = Resources.Load <GameObject>("blocks/29");
		availableBlocks[30] = Resources.Load <GameObject>("blocks/30");

		availableBlocks[31] = Resources.Load <GameObject>("blocks/31");
		availableBlocks[32] = Resources.Load <GameObject>("blocks/32");
		availableBlocks[33] = Resources.Load <GameObject>("blocks/33");
		availableBlocks[34] = Resources.Load <GameObject>("blocks/34");
		availableBlocks[35] = Resources.Load <GameObject>("blocks/35");
		availableBlocks[36] = Resources.Load <GameObject>("blocks/36");
		availableBlocks[37] = Resources.Load <GameObject>("blocks/37");
		availableBlocks[38] = Resources.Load <GameObject>("blocks/38");
		availableBlocks[39] = Resources.Load <GameObject>("blocks/39");

		int rowCounter = 0;
		
		// Oy - позиция по высоте
		// Oz - позиция по длине
		// OX - позиция по ширине
		
		dY = startY + shiftY;
		
		// Перебираем все слои
		for (int layer = 0; layer < LayerCount; layer++){
									
			// A layer's shift is applied from the unshifted start and reset after the layer, so
			// shifts never accumulate across layers.
			shiftX += calcShift(LayerShift[layer])[0];
			shiftZ += calcShift(LayerShift[layer])[1];
			
			dZ = startZ + shiftZ;
			
			for (int z = 0; z < LayerZ[layer]; z++){
				
				dX = startX + shiftX;
				
				for (int x = 0; x < LayerX[layer]; x++){
					if (LevelMatrix[layer][z, x] == 1){
						
						// Выбираем случайный блок из массива
						blocksOnLevel[n-1] = UnityEngine.Object.Instantiate(availableBlocks[blockType[n-1]], new Vector3(dX, dY, dZ), Quaternion.identity) as GameObject;

						blocksOnLevel[n-1].transform.parent = LevelContainer.transform;

						// The name encodes layer, z, x, tile type and index. countFreePair splits
						// it on '_' and reads fields 1, 3, 5, 6 and 7, so both must change
						// together.
						blocksOnLevel[n-1].name = "y_" + layer + "_z_" + z + "_x_" + x + "_" + blockType[n-1] + "_" + (n-1);
						
						n++;
						
					}
					
					
					// The position advances even for empty cells, so columns line up between rows.
					dX += (xSpace + xSize);
					
				}
				
				dZ -= (zSpace + zSize);
				
				rowCounter++;
			}
			
			dY +=  ySpace + ySize;
			shiftX = 0;
			shiftZ = 0;
			
		}
		// Scaling the container scales every block parented above.
		LevelContainer.transform.localScale = new Vector3(localSize, localSize, localSize);

		if (currentSide == "back"){
			LevelContainer.transform.eulerAngles = new Vector3(0, 0, 180);
		}
	

	}
	
	/// <summary>
	/// Убираем блок с уровня
	/// </summary>
	public void removeBlock(int x, int y, int z){
		// The matrix is indexed [layer][z, x], while the arguments come in x, y, z order.
		LevelMatrix[y][z, x] = 0; 
		blocksCount--;
	}	
	
		
	/// <summary>
	/// Убираем блоки с игрового поля
	/// </summary>
	public void clearBlocksOnScene(){

		foreach(GameObject go in GameObject.FindGameObjectsWithTag("block")) {
			UnityEngine.Object.Destroy(go);
		}
	
	}

	
	/// <summary>
	/// Рассчет смещений по осям x и z, в зависимости от типа смещения
	/// </summary>
	public float[] calcShift(int ShiftType){
		
		// Shift type 0, or any unknown value, yields {0, 0}.
		float[] ShiftValues = new float[2];
			
		switch (ShiftType){
		case 1:
			// A half-cell offset is 0.669 / 2 + 0.001 / 2 = 0.335 on x, and -0.469 on z.
			return new float[] {(xSize / 2f + xSpace / 2f), (-zSize) / 2f - zSpace / 2f};
		case 2:
			return new float[] {0, (-zSize) / 2f - zSpace / 2f};
		case 3:
			return new float[] {(xSize / 2f + xSpace / 2f), 0};
		case 4:
			return new float[] {0, 0};
		default:
			return ShiftValues;	
			
		}
	}
		
	/// <summary>
	/// Проверка возможности удаления блока
	/// </summary>
	public bool checkRemovePossibility(int x, int y, int z){
		
		if (currentSide == "front"){
			return checkRemoveFromFront(x, y, z);	
		}
		
		return checkRemoveFromBack(x, y, z);
	}
	
	/// <summary>
	/// Проверка возможности удаления с передней стороны piramid'я
	/// </summary>
	public bool checkRemoveFromFront(int x, int y, int z){
		
		// Проверка для верхнего уровня
		if (LayerCount - 1 <= y){
			return checkSideRemovePossibility(x, y, z);
		}

		// Общий случай
		// проверка есть ли бок свободен
		if (checkSideRemovePossibility(x, y, z)){

			// Симметричное смещение текущего и следующего уровня
			if (LayerShift[y+1] == LayerShift[y]){
				if (blockExist(x, y+1, z)) return true;
				else return false;
			}	
			
			// Только текущий уровень смещен к ближней левой грани
			if (LayerShift[y+1] == 2 & LayerShift[y] == 1){
				if (blockExist(x, y+1, z) & blockExist(x+1, y+1, z)) return true;
				else return false;
			}	

			// Только текущий уровень смещен к ближней нижней грани
			if (LayerShift[y+1] == 3 & LayerShift[y] == 1){
				if (blockExist(x, y+1, z) & blockExist(x, y+1, z+1)) return true;
				else return false;
			}	
			
			// Только текущий уровень смещен к по диагонали ближней к правой нижней грани
			if (LayerShift[y+1] == 4 & LayerShift[y] == 1){
				if (blockExist(x, y+1, z) & blockExist(x, y+1, z+1) &  blockExist(x+1, y+1, z) & blockExist(x+1, y+1, z+1)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к ближней левой грани
			if (LayerShift[y+1] == 1 & LayerShift[y] == 2){
				if (blockExist(x-1, y+1, z) & blockExist(x, y+1, z)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к по диагонали ближней к левой нижней грани
			if (LayerShift[y+1] == 3 & LayerShift[y] == 2){
				if (blockExist(x, y+1, z) & blockExist(x, y+1, z+1) &  blockExist(x-1, y+1, z) & blockExist(x-1, y+1, z+1)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к дальней правой грани грани
			if (LayerShift[y+1] == 4 & LayerShift[y] == 2){
				if (blockExist(x, y+1, z) & blockExist(x, y+1, z+1)) return true;
				else return false;
			}	

			// Следующий уровень смещен к ближней нижней грани
			if (LayerShift[y+1] == 1 & LayerShift[y] == 3){
				if (blockExist(x, y+1, z) & blockExist(x, y+1, z-1)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к по диагонали ближней к нижней правой грани
			if (LayerShift[y+1] == 2 & LayerShift[y] == 3){
				if (blockExist(x, y+1, z) & blockExist(x+1, y+1, z) &  blockExist(x, y+1, z-1) & blockExist(x+1, y+1, z-1)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к дальней левой грани грани
			if (LayerShift[y+1] == 4 & LayerShift[y] == 3){
				if (blockExist(x, y+1, z) & blockExist(x+1, y+1, z)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к по диагонали ближней к левой нижней грани
			if (LayerShift[y+1] == 1 & LayerShift[y] == 4){
				if (blockExist(x, y+1, z) & blockExist(x-1, y+1, z) &  blockExist(x, y+1, z-1) & blockExist(x-1, y+1, z-1)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к дальней нижней грани
			if (LayerShift[y+1] == 2 & LayerShift[y] == 4){
				if (blockExist(x, y+1, z) & blockExist(x, y+1, z-1)) return true;
				else return false;
			}	
			// Только текущий уровень смещен к ближней нижней грани
			if (LayerShift[y+1] == 3 & LayerShift[y] == 4){
				if (blockExist(x, y+1, z) & blockExist(x-1, y+1, z)) return true;
				else return false;
			}		
		}
		// A blocked side, or a shift pairing not listed above, gives false.
		return false;
	}

	/// <summary>
	/// Проверка возможности удаления с задней стороны piramid'я
	/// </summary>

	public bool checkRemoveFromBack(int x, int y, int z){
		
		// Проверка для верхнего уровня
		if (y == 0){
			return checkSideRemovePossibility(x, y, z);
		}

		// Общий случай
		if (checkSideRemovePossibility(x, y, z)){
			
			// Симметричное смещение текущего и следующего уровня
			if (LayerShift[y-1] == LayerShift[y]){
				if (blockExist(x, y-1, z)) return true;
				else return false;
			}	
			

			// Только текущий уровень смещен к ближней левой грани
			if (LayerShift[y-1] == 2 & LayerShift[y] == 1){
				if (blockExist(x, y-1, z) & blockExist(x+1, y-1, z)) return true;
				else return false;
			}	

			// Только текущий уровень смещен к ближней нижней грани
			if (LayerShift[y-1] == 3 & LayerShift[y] == 1){
				if (blockExist(x, y-1, z) & blockExist(x, y-1, z+1)) return true;
				else return false;
			}	
			
			// Только текущий уровень смещен к по диагонали ближней к правой нижней грани
			if (LayerShift[y-1] == 4 & LayerShift[y] == 1){
				if (blockExist(x, y-1, z) & blockExist(x, y-1, z+1) &  blockExist(x+1,y-1,  z) & blockExist(x+1, y-1, z+1)) return true;
				else return false;
			}	

			// Следующий уровень смещен к ближней левой грани
			if (LayerShift[y-1] == 1 & LayerShift[y] == 2){
				if (blockExist(x-1, y-1, z) & blockExist(x, y-1, z)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к по диагонали ближней к левой нижней грани
			if (LayerShift[y-1] == 3 & LayerShift[y] == 2){
				if (blockExist(x, y-1, z) & blockExist(x, y-1, z+1) &  blockExist(x-1, y-1, z) & blockExist(x-1, y-1, z+1)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к дальней правой грани грани
			if (LayerShift[y-1] == 4 & LayerShift[y] == 2){
				if (blockExist(x, y-1, z) & blockExist(x, y-1, z+1)) return true;
				else return false;
			}	

			// Следующий уровень смещен к ближней нижней грани
			if (LayerShift[y-1] == 1 & LayerShift[y] == 3){
				if (blockExist(x, y-1, z) & blockExist(x, y-1, z-1)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к по диагонали ближней к нижней правой грани
			if (LayerShift[y-1] == 2 & LayerShift[y] == 3){
				if (blockExist(x, y-1, z) & blockExist(x+1, y-1, z) &  blockExist(x, y-1, z-1) & blockExist(x+1, y-1, z-1)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к дальней левой грани грани
			if (LayerShift[y-1] == 4 & LayerShift[y] == 3){
				if (blockExist(x, y-1, z) & blockExist(x+1, y-1, z)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к по диагонали ближней к левой нижней грани
			if (LayerShift[y-1] == 1 & LayerShift[y] == 4){
				if (blockExist(x, y-1, z) & blockExist(x-1, y-1, z) &  blockExist(x, y-1, z-1) & blockExist(x-1, y-1, z-1)) return true;
				else return false;
			}	
			
			// Следующий уровень смещен к дальней нижней грани
			if (LayerShift[y-1] == 2 & LayerShift[y] == 4){
				if (blockExist(x, y-1, z) & blockExist(x, y-1, z-1)) return true;
				else return false;
			}	
			// Только текущий уровень смещен к ближней нижней грани
			if (LayerShift[y-1] == 3 & LayerShift[y] == 4){
				if (blockExist(x, y-1, z) & blockExist(x-1, y-1, z)) return true;
				else return false;
			}			
		}
		return false;
	}

	// Есть блок в этой позиции или нет
	public bool blockExist(int x, int y , int z){
		bool isNotOccuppied = true;
	    if ((x <= LayerX[y]-1) & (x >= 0) & (z >= 0) & (z <= LayerZ[y]-1)){
				if (LevelMatrix[y][z, x] == 1){
					isNotOccuppied = false;
				} else {
					isNotOccuppied = true;
				}
		}
		return isNotOccuppied;
	}
	
	/// <summary>
	/// Проверяем грани для удаления боковых блоков
	/// </summary>
	public bool checkSideRemovePossibility(int x, int y, int z){ 
		// Blocks in the first or last column always pass. Inner blocks need an empty neighbour on
		// x; z neighbours are not checked.
		if (((LayerX[y]-1) > x) & (x != 0)){
			if ((LevelMatrix[y][z, (x-1)] == 0) || (LevelMatrix[y][z, (x+1)] == 0)){
				return true;
			} else {
				return false;
			};
		} else {
			return true;
		}
	}

	
	///
	/// Перемешивание массива парных картинок
	///
	private static void RandomizeArray(int[] arr){
		// Each element is swapped with one at an index up to its own; Range excludes its maximum,
		// hence i + 1.
		for (int i = arr.Length - 1; i > 0; i--){
			int r = UnityEngine.Random.Range(0, i + 1);
			int tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}
	
	public int countFreePair(){
		// Ставим пимпс для доступных блоков
		GameObject mark = Resources.Load <GameObject>("blocks/mark");
		// Начальное количество одиннаковых
		int cntFreePair = 0;
	
		// Проверка видимости на всем игровом поле
		FreeBlocks = new List<FreePair>();
		// Destroyed blocks compare equal to null through Unity's object equality and are skipped.
		foreach (GameObject g in blocksOnLevel){
			if (g != null){
				// Разбираем имя
				string[] name = g.name.Split("_".ToCharArray());
				
				int x = int.Parse(name[5]);
				int y = int.Parse(name[1]);
				int z = int.Parse(name[3]);
				int id = int.Parse(name[6]);		
				int number = int.Parse(name[7]);
							
				// In this mode a block free from either side is listed, and at most once, because
				// the two branches need opposite values of gui_switcher2.
				if ((!GameSettings.CurrentState.gui_switcher2 && checkRemoveFromBack(x, y, z)) 
					|| (!GameSettings.CurrentState.gui_switcher2 && checkRemoveFromFront(x, y, z))){
					// Запись в список свободных
					FreePair tmp = new FreePair();
					tmp.x = x;
					tmp.y = y;
					tmp.z = z;	
					tmp.id = id;
					tmp.number = number;
					tmp.block = g;
			
					// Список свободны блоков
					FreeBlocks.Add(tmp);

					// Если нет таргета - ставим
					if (!g.transform.FindChild("mark")){
						GameObject clone = UnityEngine.Object.Instantiate(mark, g.transform.position, Quaternion.identity) as GameObject;
						// The mark's scale is multiplied by localSize so that it matches the
						// scaled pyramid.
						clone.transform.localScale = new Vector3(clone.transform.localScale.x * localSize, clone.transform.localScale.y * localSize , clone.transform.localScale.z * localSize); 
						clone.transform.parent = g.transform;
						clone.name = "mark";
						
					}
				}

				// In the other mode only the front side is considered.
				if (GameSettings.CurrentState.gui_switcher2 && checkRemoveFromFront(x, y, z)){
					// Запись в список свободных
				FreePair tmp = new FreePair();
				tmp.x = x;
				tmp.y = y;
				tmp.z = z;	
				tmp.id = id;
				tmp.number = number;
				tmp.block = g;
				
				// Список свободны блоков
				FreeBlocks.Add(tmp);
				
				// Если нет таргета - ставим
				if (!g.transform.FindChild("mark")){
					GameObject clone = UnityEngine.Object.Instantiate(mark, g.transform.position, Quaternion.identity) as GameObject;
					clone.transform.localScale = new Vector3(clone.transform.localScale.x * localSize, clone.transform.localScale.y * localSize , clone.transform.localScale.z * localSize); 
					clone.transform.parent = g.transform;
					clone.name = "mark";
					
				}
				}	
			}	
		}
		
		// This counts all free blocks, whether or not they have a partner.
		availableBlocksCount = FreeBlocks.Count;
		
		// Сортировка полученого списка по id
		CompFreePair<FreePair> comparer = new CompFreePair<FreePair>();
		// The descending sort by id puts equal tile types next to each other.
		FreeBlocks.Sort(comparer);
		int count = FreeBlocks.Count;
		for (int i = 1; i < count; i++){
			if (FreeBlocks[i].id == FreeBlocks[i-1].id){
				FreeBlocks[i].free = true;
				FreeBlocks[i-1].free = true; 
				cntFreePair++;
				// The extra increment skips the partner, so each block joins at most one pair.
				// Three equal ids make one pair, and four make two.
				i++;
			}
		}
		return cntFreePair;
	}	
}

// Класс для составления списка свободных блоков
public class FreePair{
	public int x;
	public int y;
	public int z;
	public int id;
	public int number;
	public GameObject block;
	public bool free = false;
	public string position;
}

// Класс для сортировки списка свободных блоков
class CompFreePair<T> : IComparer<T> where  T : FreePair{
	/// <summary>
	/// Larger ids sort first.
	/// </summary>
	public int Compare(T x, T y){
		if (x.id < y.id) {
			return 1; 
		}

		if (x.id > y.id) {
			return -1; 
		}

		return 0; 
	}
}
