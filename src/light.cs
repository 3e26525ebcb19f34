/*
 * Toggles the flashlight object with F and plays the click each time. The light starts off, and
 * CanOn, which Pause and Kill clear, blocks the toggle.
 */
using UnityEngine;

public class light : MonoBehaviour 
{
	public GameObject flashLight;
	
	private bool On;
	
	public AudioSource sound;
	
	public bool CanOn;
	
	
	void Start() 
	{
	CanOn = true;
		On = false;
		flashLight.SetActive(false);
	
	}
	
	void Update() 
	{
		if(Input.GetKeyDown("f") && CanOn)
		{
			if(On)
			{
				flashLight.SetActive(false);
				sound.audio.Play();
				On = false;
			}
			else
			{
				flashLight.SetActive(true);
				sound.audio.Play();
				On = true;
			}
		}
	}
}
