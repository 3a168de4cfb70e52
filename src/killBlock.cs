using UnityEngine;

public class killBlock : MonoBehaviour {
	
	public GameObject DualsideGame;	

	GameObject Destroyer;
	float x;
	float y;
	float z;
	float speed = 0.15f;
	
	// Use this for initialization
	void Start () {
		DualsideGame = GameObject.Find("Main Camera");
		x = transform.localScale.x;
		y = transform.localScale.y;
		z = transform.localScale.z;
	}
	
	// Update is called once per frame
	void Update () {
		// Shrinks by a fixed 0.15 per frame regardless of frame time, down to zero; only x is
		// checked.
		if(transform.localScale.x >= 0.01f)
		{
			x = Mathf.Max(x - speed, 0f);
			y = Mathf.Max(y - speed, 0f);
			z = Mathf.Max(z - speed, 0f);
			
			transform.Rotate(0.5f, 0.5f, 0.5f);
			transform.localScale = new Vector3(x, y, z);
		}
	}
}
