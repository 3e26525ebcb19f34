/*
 * Shows Start (scene 1) and Quit buttons and flickers a light. As timer counts down from 1, the
 * light takes intnst between 0.9 and 0.8, then is held at 4 until the timer wraps.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public GUISkin mySkin;
	public GameObject SLight;
	public float timer;
	public float intnst;
	
	void Start()
	{
		Screen.showCursor = true;
		timer = 1;
		intnst = 4;
	}
	
	void Update()
	{

		if(timer > 0)
		{
		timer -= Time.deltaTime;
		}
		
		if(timer < 0.9)
		{
			SLight.GetComponent<Light>().intensity = intnst;
		}
		if(timer < 0.8)
		{
			intnst = 4;
			SLight.GetComponent<Light>().intensity = intnst;
		}
		if(timer < 0)
		{
		timer = 1;
		
		// The int overload excludes the upper bound, so this gives 3 or 4: either a brief dip or
		// no visible change.
		intnst = Random.Range(3,5);
		}
		

	}
	
	void OnGUI()
	{
		GUI.skin = mySkin;
		
		if(GUI.Button(new Rect(Screen.width /2 - 40, Screen.height /2 - 50 , 100, 30), "Start")) 
		{
			Application.LoadLevel(1);
		}
		if(GUI.Button(new Rect(Screen.width /2 - 40, Screen.height /2 , 100, 30), "Quit")) 
		{
			Application.Quit();
		}
	
	}
}
