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
		// Shrinks by a fixed 0.15 per frame regardless of frame time. Only x is checked, e.g. from
		// scale 1 it stops after seven frames at -0.05.
		if(transform.localScale.x >= 0.01f)
		{
			x -= speed;
			y -= speed;
			z -= speed;
			
			transform.Rotate(0.5f, 0.5f, 0.5f);
			transform.localScale = new Vector3(x, y, z);
		}
	}
}
