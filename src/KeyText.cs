/*
 * Handles picking up the key. In range, looking at a Key-tagged object and not paused, pressing E
 * sets key on the door's DoorText, hides the key's renderer, plays the pickup sound and sets stop
 * so the prompt never returns. The confirmation text then shows until timer passes 2 s.
 */
using UnityEngine;

public class KeyText : MonoBehaviour {
	
	public GameObject door;
	public GameObject msg;
	
	private bool NearKey;
	private bool Press;
	private float timer;
	
	public bool stop;
	
	public GameObject GKey;
	
	public bool look;
	
	public AudioSource KSnd;
	
	void Update () 
	{
		GameObject pauz = GameObject.Find("Pause");
		Pause pauzscript = pauz.GetComponent<Pause>();
		
		GameObject player = GameObject.Find("Player");
		
		LookAtObj lookAt = player.GetComponentInChildren<LookAtObj>();
		look = lookAt.look_at_key;
		
		if(NearKey)
		{
			if(!Press)
			{
				if(!stop)
				{
					if(look)
					{
					msg.SetActive(true);
					msg.guiText.text = "Press \" E \"";
					if(Input.GetKeyDown(KeyCode.E))
					{
						if(!pauzscript.paused)
						{
						Press = true;
						msg.guiText.text = "Ok...now I can open the door";
						DoorText doorText = door.GetComponent<DoorText>();
						doorText.key = true;
						stop = true;
						// Only the renderer is switched off, so the object and its trigger remain;
						// stop is what keeps the pickup from repeating.
						GKey.renderer.enabled = false;
						KSnd.audio.Play();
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
		
		if(Press)
		{
			timer += Time.deltaTime;
		}
		
		if(timer > 0 && Press)
		{
		msg.SetActive(true);
		}
		
		if(timer > 2 && Press)
		{
		msg.SetActive(false);
		timer = 0;
		Press = false;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			NearKey = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			msg.SetActive(false);
			NearKey = false;
		}
	}
}
