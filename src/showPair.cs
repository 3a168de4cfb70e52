using UnityEngine;

public class showPair : MonoBehaviour {
		private int iteration;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// 36 frames at 5° each turn the object 180°. Then only this component is removed, so the
		// object stays.
		if (iteration < 36) {
			transform.localEulerAngles = new Vector3(0,0,transform.localEulerAngles.z+5);
			iteration++;
		} else {
			Destroy(GetComponent("showPair"));
		}
	}
}
