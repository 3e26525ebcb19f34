using UnityEngine;

public class DoorText : MonoBehaviour {
	
	public GameObject msg;
	
	private bool KeyPress;
	private bool NearDoor;
	public float  timer;
	
	public bool key;
	
	public bool stop;
	public bool look;
	
	public AudioSource DSnd;
	
	void Update () 
	{
		GameObject pauz = GameObject.Find("Pause");
		Pause pauzscript = pauz.GetComponent<Pause>();
		
		GameObject player = GameObject.Find("Player");
		
		LookAtObj lookAt = player.GetComponentInChildren<LookAtObj>();
		look = lookAt.look_at_door;
		
		if(NearDoor)
		{
			if(!KeyPress)
			{
				if(!stop)
				{
					if(look)
					{
						if(!key)
						{
						msg.SetActive(true);
						msg.guiText.text = "Press \" E \" to use";
							if(Input.GetKeyDown(KeyCode.E))
							{
								if(!pauzscript.paused)
								{
								// stop stays false here, so once the 3 s reset runs the player can
								// try again.
								KeyPress = true;
								msg.guiText.text = "I need a key";
								}
							}
						}
						
						if(key)
						{
						msg.SetActive(true);
						msg.guiText.text = "Press \" E \" to use";
							if(Input.GetKeyDown(KeyCode.E))
							{
								if(!pauzscript.paused)
								{
								KeyPress = true;
								msg.guiText.text = "It's open";
								stop = true;
								DSnd.audio.Play();
								}
							}
						}
					}
					else
					{
						msg.SetActive(false);
					}
				}
			}
		}
		
		
		if(KeyPress)
		{
			timer += Time.deltaTime;
		}
		
		if(KeyPress && timer > 0)
		{
		msg.SetActive(true);
		}
		if(KeyPress && timer > 2)
		{
		msg.SetActive(false);
		}
		if(KeyPress && timer > 3)
		{
		KeyPress = false;
		timer = 0;
		}
		
		
		// This runs after the reset checks, so the first frame timer passes 2 with stop set loads
		// scene index 2, before timer can reach the 3 s reset.
		if(timer > 2 && stop)
		{
			Application.LoadLevel(2);
		}
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			NearDoor = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			msg.SetActive(false);
			NearDoor = false;
		}
	}
}
