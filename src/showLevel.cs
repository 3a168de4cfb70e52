/*
 * Reads a text level layout from Resources, then places tile prefabs on a layered grid under a new
 * container, and finally moves, scales and rotates that container. readLevelFromAssets must run
 * before buildLevel, because it fills the layer count, per-layer sizes and shift codes, the 0/1
 * cell matrices, blocksCount and the half-extents that buildLevel reads. Tile kinds are drawn in
 * pairs and then shuffled. Scale comes from the level list in CurrentState and rotation from
 * gui_switcher2.
 */
using UnityEngine;
using Syladex;

public class showLevel {

    public GameObject LevelContainer;
    public GameObject TargetContainer;

    /// <summary>
    /// LayerZ and LayerX hold rows and columns per layer, and the Max fields hold the largest of
    /// each; the LevelSize fields are half-extents used to centre the layout.
    /// </summary>
    public int LayerCount;
    public int[] LayerShift;
    public int[] LayerZ;
    public int[] LayerX;
    public int MaxLayerZ;
    public int MaxLayerX;
    public float LevelSizeY;
    public float LevelSizeZ;
    public float LevelSizeX;
    public int blocksCount = 0;
    public string LevelName;

    /// <summary>
    /// Tile dimensions and gaps in world units; they set both the half-extents and the step between
    /// neighbouring cells.
    /// </summary>
    public float ySize = 0.306f;
    public float zSize = 0.937f;
    public float xSize = 0.669f;
    public float ySpace = 0.001f;
    public float zSpace = 0.001f;
    public float xSpace = 0.001f;

    private float localSize;

    public string currentSide = "front";

    /// <summary>
    /// Indexed as [layer][row, column]; a cell value of 1 means a tile goes there.
    /// </summary>
    public int[][,] LevelMatrix;
    public GameObject[] blocksOnLevel;
    public System.Collections.Generic.Dictionary<int, int> freePair = new System.Collections.Generic.Dictionary<int, int>();

    /// <summary>
    /// The container GameObject is created at once at the scene root; the passed object only
    /// becomes its parent in buildLevel.
    /// </summary>
    public showLevel(GameObject container)
    {
        LevelContainer = new GameObject("LevelContainer");
        TargetContainer = container;
    }

    public void levelPositionDebug()
    {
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

    public void readLevelFromAssets(string filename)
    {
        TextAsset t = Resources.Load("Levels/" + filename) as TextAsset;
        string[] lines = t.text.Split("\n"[0]);
        LevelName = lines[0];
        LayerCount = int.Parse(lines[1]);
        // Half of the stack height, which is all layers plus the gaps between them; e.g. 3 layers
        // give ((0.306 + 0.001) * 3 - 0.001) / 2 = 0.46.
        LevelSizeY = ((ySize + ySpace) * LayerCount - ySpace) / 2;

        LayerZ = new int[LayerCount];
        LayerX = new int[LayerCount];
        LayerShift = new int[LayerCount];

        int lineNum = 2;
        LevelMatrix = new int[LayerCount][,];
        for (int y = 0; y < LayerCount; y++)
        {

            LayerZ[y] = int.Parse(lines[lineNum]);
            if (MaxLayerZ < LayerZ[y])
            {
                MaxLayerZ = LayerZ[y];
            }
            lineNum++;
            LayerX[y] = int.Parse(lines[lineNum]);
            if (MaxLayerX < LayerX[y])
            {
                MaxLayerX = LayerX[y];
            }
            lineNum++;
            LayerShift[y] = int.Parse(lines[lineNum]);
            lineNum++;
            LevelMatrix[y] = new int[LayerZ[y], LayerX[y]];
            for (int z = 0; z < LayerZ[y]; z++)
            {
                for (int x = 0; x < LayerX[y]; x++)
                {
                    // Only the value 1 counts as a tile; other digits leave an empty cell.
                    LevelMatrix[y][z, x] = int.Parse(lines[lineNum].Substring(x, 1));
                    if (LevelMatrix[y][z, x] == 1)
                    {
                        blocksCount++;
                    }
                }
                lineNum++;
            }
        }
        // Sized to the number of 1-cells; buildLevel fills it in the same layer, row, column
        // order.
        blocksOnLevel = new GameObject[blocksCount];
        LevelSizeZ = ((zSize + zSpace) * MaxLayerZ - zSpace) / 2;
        // Uses the widest layer, e.g. MaxLayerX 10 gives (0.670 * 10 - 0.001) / 2 = 3.3495.
        LevelSizeX = ((xSize + xSpace) * MaxLayerX - xSpace) / 2;
    }

    public void buildLevel(int LevelNumber, string LevelType)
    {

        // The container stays inactive while tiles are added and is shown again only after it has
        // been placed, scaled and rotated.
        LevelContainer.SetActive(false);
        //set a start level point
        float basePointX = -LevelSizeX + xSize / 2;
        float basePointY = -LevelSizeY + ySize / 2;
        float basePointZ = LevelSizeZ - zSize / 2;

        //set temporary level element variables
        float shiftx = 0;
        float shifty = 0;
        float shiftz = 0;

        float positionX = 0;
        float positionY = 0;
        float positionZ = 0;

        //load blocks from Resources
        GameObject[] blocks = new GameObject[40];
        //block pair index
        int[] blocksIndex = new int[blocksCount];
        // Each pair of slots gets the same value so matching tiles appear in twos; the integer
        // Random.Range returns 1 to 38 here.
        for (int p = 0; p < blocksCount; p += 2)
        {
            int rand = Random.Range(1, 39);
            blocksIndex[p] = rand;
            blocksIndex[p + 1] = rand;
        }

        // Shuffling spreads each pair across random cells instead of putting the two tiles side by
        // side.
        RandomizeArray(blocksIndex);

        blocks[1] = Resources.Load<GameObject>("blocks/1");
        blocks[2] = Resources.Load<GameObject>("blocks/2");
        blocks[3] = Resources.Load<GameObject>("blocks/3");
        blocks[4] = Resources.Load<GameObject>("blocks/4");
        blocks[5] = Resources.Load<GameObject>("blocks/5");
        blocks[6] = Resources.Load<GameObject>("blocks/6");
        blocks[7] = Resources.Load<GameObject>("blocks/7");
        blocks[8] = Resources.Load<GameObject>("blocks/8");
        blocks[9] = Resources.Load<GameObject>("blocks/9");

        blocks[10] = Resources.Load<GameObject>("blocks/10");
        blocks[11] = Resources.Load<GameObject>("blocks/11");
        blocks[12] = Resources.Load<GameObject>("blocks/12");
        blocks[13] = Resources.Load<GameObject>("blocks/13");
        blocks[14] = Resources.Load<GameObject>("blocks/14");
        blocks[15] = Resources.Load<GameObject>("blocks/15");
        blocks[16] = Resources.Load<GameObject>("blocks/16");
        blocks[17] = Resources.Load<GameObject>("blocks/17");
        blocks[18] = Resources.Load<GameObject>("blocks/18");
        blocks[19] = Resources.Load<GameObject>("blocks/19");

        blocks[20] = Resources.Load<GameObject>("blocks/20");
        blocks[21] = Resources.Load<GameObject>("blocks/21");
        blocks[22] = Resources.Load<GameObject>("blocks/22");
        blocks[23] = Resources.Load<GameObject>("blocks/23");
        blocks[24] = Resources.Load<GameObject>("blocks/24");
        blocks[25] = Resources.Load<GameObject>("blocks/25");
        blocks[26] = Resources.Load<GameObject>("blocks/26");
        blocks[27] = Resources.Load<GameObject>("blocks/27");
        blocks[28] = Resources.Load<GameObject>("blocks/28");
        blocks[29] = Resources.Load<GameObject>("blocks/29");

        blocks[30] = Resources.Load<GameObject>("blocks/30");
        blocks[31] = Resources.Load<GameObject>("blocks/31");
        blocks[32] = Resources.Load<GameObject>("blocks/32");
        blocks[33] = Resources.Load<GameObject>("blocks/33");
        blocks[34] = Resources.Load<GameObject>("blocks/34");
        blocks[35] = Resources.Load<GameObject>("blocks/35");
        blocks[36] = Resources.Load<GameObject>("blocks/36");
        blocks[37] = Resources.Load<GameObject>("blocks/37");
        blocks[38] = Resources.Load<GameObject>("blocks/38");
        blocks[39] = Resources.Load<GameObject>("blocks/39");

        // The counter walks blocksIndex and blocksOnLevel together, in the same order in which
        // readLevelFromAssets counted 1-cells.
        int counter = 0;
        positionY = basePointY + shifty;
        //begin build level by layers
        for (int LayerIndex = 0; LayerIndex < LayerCount; LayerIndex++)
        {
            //set shifts
            shiftx = shiftx + calcShift(LayerShift[LayerIndex])[0];
            shiftz = shiftz + calcShift(LayerShift[LayerIndex])[1];

            positionZ = basePointZ + shiftz;
            //build one Layer
            for (int z = 0; z < LayerZ[LayerIndex]; z++)
            {
                // Each row restarts at the left edge plus the layer shift.
                positionX = basePointX + shiftx;

                for (int x = 0; x < LayerX[LayerIndex]; x++)
                {
                    if (LevelMatrix[LayerIndex][z, x] == 1)
                    {
                        blocksOnLevel[counter] = Object.Instantiate(blocks[blocksIndex[counter]], new Vector3(positionX, positionY, positionZ), Quaternion.identity) as GameObject;
                        blocksOnLevel[counter].transform.parent = LevelContainer.transform;
                        // The name encodes layer, row, column, prefab index and counter, e.g.
                        // "y_1_z_2_x_3_17_40".
                        blocksOnLevel[counter].name = "y_" + LayerIndex + "_z_" + z + "_x_" +
                                        x + "_" + blocksIndex[counter] + "_" + counter;
                        counter++;
                    }
                    positionX += xSpace + xSize;
                }// x closed
                positionZ -= zSpace + zSize;
            }// z closed
            positionY += ySpace + ySize;
            shiftx = 0;
            shiftz = 0;
        }//layer closed

        //move level to center
        LevelContainer.transform.localPosition = TargetContainer.transform.position;
        LevelContainer.transform.parent = TargetContainer.transform;

        //set level scale and rotation by game type
        if (LevelType == "dual")
        {
            localSize = GameSettings.CurrentState.levels.DualLevels[LevelNumber].size;
        }
        if (LevelType == "single")
        {
            localSize = GameSettings.CurrentState.levels.SingleLevels[LevelNumber].size;
        }
        // For example, size 1.0 gives a uniform scale of 0.7.
        LevelContainer.transform.localScale = new Vector3(0.7f * localSize, 0.7f * localSize, 0.7f * localSize);
        // When gui_switcher2 is true the layout is tilted to (-70, 20, 0); otherwise it is laid
        // flat at (-90, 0, 0).
        if (GameSettings.CurrentState.gui_switcher2)
        { LevelContainer.transform.eulerAngles = new Vector3(-70, 20, 0); }
        if (!GameSettings.CurrentState.gui_switcher2)
        { LevelContainer.transform.eulerAngles = new Vector3(-90, 0, 0); }
        LevelContainer.SetActive(true);
    }

    //calculate shift parameters to VectorPosLevel by layer index
    public float[] calcShift(int ShiftType)
    {
        float[] shift = new float[2];

        switch (ShiftType)
        {	// for long side // for short side
            case 1: return new float[] { xSize / 2 + xSpace / 2, -(zSize / 2 + zSpace / 2) };
            case 2: return new float[] { 0, -(zSize / 2 + zSpace / 2) };
            case 3: return new float[] { xSize / 2 + xSpace / 2, 0 };
            case 4: return new float[] { 0, 0 };
            default: return shift;
        }
    }

    /// <summary>
    /// Random.Range excludes its maximum, hence i + 1, so an element may also stay in place.
    /// </summary>
    static void RandomizeArray(int[] arr)
    {
        // Walks from the last slot down and swaps each slot with a random slot at or before it;
        // arrays of length 0 or 1 are left unchanged.
        for (int i = arr.Length - 1; i > 0; i--)
        {
            int rnd = Random.Range(0, i + 1);
            int temp = arr[i];
            arr[i] = arr[rnd];
            arr[rnd] = temp;
        }
    }
}
