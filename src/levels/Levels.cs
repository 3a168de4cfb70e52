/*
 * Builds the level catalogue from text resources. initializeLevels probes "Levels/d1",
 * "Levels/d2", … and then "Levels/s1", … until a load fails. For each file found, readCurrentLevel
 * parses it into the private current* fields, which the loop must copy into a new DualLevel or
 * SingleLevel entry before the next read overwrites them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace levels
{
	[System.Serializable]
	public class MahjongLevels
	{
		public List<DualLevel> DualLevels;
		public List<SingleLevel> SingleLevels;
		public void calcCurrentSize (float l, float w, float h) {
			float max;
			if (w>=h) {
				max = w;
			}
			else
			{
				max=h;
			}
			// The larger of w and h, truncated, picks an entry from these ten-entry tables, and
			// each layer above the first subtracts the factor once: max 6 with 3 layers gives 1.0
			// − 0.018×2 = 0.964.
			float[] Factor= {0,0,0.117f, 0.062f, 0.035f, 0.024f, 0.018f, 0.014f, 0.011f, 0.010f};
			float[] stSize= {0,0, 2.9f, 1.98f, 1.49f, 1.20f, 1.0f, 0.86f, 0.75f, 0.680f};
			currentSize = stSize[(int)max]- (Factor[(int)max]*((int)l-1));
		}

		public bool readCurrentLevel(string LevelName){

			TextAsset txt;
			txt = Resources.Load(LevelName) as TextAsset;

			if (txt==null) {
				return false;
			}

			// The first text row is the name, and the next three are the layer count, width and
			// height; int.Parse throws on a row that is not a number.
			string[] lines = txt.text.Split("\n"[0]);
			currentName = lines[0];
			currentLayers = int.Parse(lines[1]); 
			int width = int.Parse(lines[2]); 
			int height = int.Parse(lines[3]); 
			calcCurrentSize(currentLayers, height, width);
			return true;
		}

		public void initializeLevels() {

			DualLevels = new List<DualLevel>();
			SingleLevels = new List<SingleLevel>();

			int i = 1;
			int j = 1;
			while (readCurrentLevel("Levels/d"+i)){

				DualLevel levelItem = new DualLevel();
				levelItem.fileName = "d"+i;
				levelItem.levelName = currentName;
				levelItem.solved=false;
				levelItem.size = currentSize;
				DualLevels.Add(levelItem);
				i++;
			}
			while (readCurrentLevel("Levels/s"+j)){
				SingleLevel levelItem = new SingleLevel();
				levelItem.fileName = "s"+j;
				levelItem.levelName = currentName;
				levelItem.solved=false;
				levelItem.size = currentSize;
				SingleLevels.Add(levelItem);
				j++;
			}
		}

		string currentName;
		int currentLayers;
		int currentWidth;
		int currentHeight;
		float currentSize;
	}

	[System.Serializable]
	public class DualLevel 
	{
		public string levelName=string.Empty;
		public string fileName=string.Empty;
		public bool solved=false;
		public float solveTime=0F;
		public float size=0F;
	}
	
	[System.Serializable]
	public class SingleLevel
	{
		public string levelName=string.Empty;
		public string fileName=string.Empty;
		public bool solved=false;
		public float solveTime=0F;
		public float size=0F;
	}
}
