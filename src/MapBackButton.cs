/*
 * Plays the button's press animation, then loads the main menu scene after 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class MapBackButton : MonoBehaviour
{
	public void GoToMainMenu()
	{
		gameObject.animation.Play("PushButton");
		StartCoroutine(Action());
	}
	
	// вернуться назад
	IEnumerator Action()
	{
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel("mainmenu");
	}
}
