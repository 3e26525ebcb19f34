/*
 * Holds the opening state. Start hides the cursor, turns off mouse look on the player and on this
 * object, blocks movement and shows the flashlight hint. The first unpaused F press turns look and
 * movement back on, hides the hint and clears start. Pause reads start and refuses Escape until it
 * is cleared.
 */
using UnityEngine;

public class GuiText : MonoBehaviour {
	public GameObject msg;
	public GameObject player;
	public bool start;

	void Start ()
	{
	start = true;
	Screen.showCursor = false;
	GameObject player = GameObject.Find("Player");
		
		MouseLook mouselook = player.GetComponent<MouseLook>();
		mouselook.enabled = false;
		gameObject.GetComponent<MouseLook>().enabled = false;
		
		CharacterMotor motor = player.GetComponent<CharacterMotor>();
		motor.canControl = false;
		
	msg.SetActive(true);
	msg.guiText.text = "Press \" F \" to use flashlight";
		
	}

	void Update ()
	{
		GameObject pauz = GameObject.Find("Pause");
		Pause pauzscript = pauz.GetComponent<Pause>();
		
	if(Input.GetKeyDown(KeyCode.F) && start)
	{
		if(!pauzscript.paused)
		{
		
		GameObject player = GameObject.Find("Player");
		
		MouseLook mouselook = player.GetComponent<MouseLook>();
		mouselook.enabled = true;
		gameObject.GetComponent<MouseLook>().enabled = true;
		
		CharacterMotor motor = player.GetComponent<CharacterMotor>();
		motor.canControl = true;
		
	msg.SetActive(false);
	
		start = false;
		
		}
	}

	}
}
