/*
 * Toggles the pause menu with Escape, but only while Kill's can_stop is true and GuiText's start
 * is cleared. Pausing sets timeScale to 0, shows the cursor, blocks the flashlight toggle, both
 * mouse looks and movement, and stops the Fear audio. Resuming, by Escape or Continue, reverses
 * each step. Other scripts check paused and ignore their E and F presses while it is set.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
public bool paused;

public GUISkin mySkin;

public GameObject enemy;

public bool can = true;


	void Update ()
	{
		// Refreshed every frame, so Escape does nothing while the player is inside the kill
		// trigger.
		can = enemy.GetComponent<Kill>().can_stop;
	
		GameObject player = GameObject.Find ("Player");
		
		MouseLook mouselook = player.GetComponent<MouseLook>();
		
		CharacterMotor motor = player.GetComponent<CharacterMotor>();
		
		light light = player.GetComponent<light>();
		
		GameObject main = GameObject.Find ("Main Camera");
		
		MouseLook mouselook1 = main.GetComponent<MouseLook>();
		
		
		GuiText gui = main.GetComponent<GuiText>();
		
		GameObject fear = GameObject.Find ("Fear");
		
		if(Input.GetKeyDown(KeyCode.Escape) && can && !gui.start)
		{
			if(!paused)
			{
				light.CanOn = false;
				Screen.showCursor = true;
				// With timeScale at 0, Time.deltaTime is 0, so every countdown freezes while
				// Update and OnGUI still take input.
				Time.timeScale=0;
				mouselook.enabled=false;
				mouselook1.enabled=false;
				motor.canControl=false;
				fear.audio.Stop();
				paused=true;
			}
			else
			{
				light.CanOn = true;
				Screen.showCursor = false;
				Time.timeScale=1;
				mouselook.enabled=true;
				mouselook1.enabled=true;
				motor.canControl=true;
				fear.audio.Play();
				paused=false;
			}
		}
	}
	
	void OnGUI()
	{
		GameObject player = GameObject.Find ("Player");
		
		MouseLook mouselook = player.GetComponent<MouseLook>();
		
		CharacterMotor motor = player.GetComponent<CharacterMotor>();
		
		light light = player.GetComponent<light>();
		
		GameObject main = GameObject.Find ("Main Camera");
		
		MouseLook mouselook1 = main.GetComponent<MouseLook>();
		
		GameObject fear = GameObject.Find ("Fear");
		
		if(paused)
		{
		GUI.skin = mySkin;
			if(GUI.Button(new Rect(Screen.width /2 - 70, Screen.height /2 - 50 , 150, 40), "Continue")) 
			{
				light.CanOn = true;
				Screen.showCursor = false;
				Time.timeScale=1;
				mouselook.enabled=true;
				mouselook1.enabled=true;
				motor.canControl=true;
				fear.audio.Play();
				paused=false;
			}
			if(GUI.Button(new Rect(Screen.width /2 - 70, Screen.height /2 , 150, 40), "Quit")) 
			{
				Application.Quit();
			}
		}
	}
}
