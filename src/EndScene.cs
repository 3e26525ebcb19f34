/*
 * Plays the closing credits as a coroutine: two texts each show for 3 s after a 3 s gap, and scene
 * 0 loads 3 s later, about 15 s in total.
 */
using UnityEngine;
using System.Collections;

public class EndScene : MonoBehaviour {
	
	public GameObject gtxt;
	
	IEnumerator Start ()
	{
		gtxt.guiText.text = "Thanks for playing";
		yield return new WaitForSeconds(3);
		gtxt.SetActive(true);
		yield return new WaitForSeconds(3);
		gtxt.SetActive(false);
		
		yield return new WaitForSeconds(3);
		gtxt.guiText.text = "Created by Sam Rowan";
		gtxt.SetActive(true);
		yield return new WaitForSeconds(3);
		gtxt.SetActive(false);
		
		yield return new WaitForSeconds(3);
		Application.LoadLevel(0);

	}
}
