/*
 * Makes a switch open its linked door once. While the player is in this trigger, looking at a
 * Switch-tagged object (read each frame from LookAtObj) and not paused, pressing E hides the door,
 * turns the lamp and light green, and plays the button sound and then the door sound 0.3 s later.
 * It also sets buton, which Trig1 reads to change the enemy odds. stop is never cleared, so the
 * prompt does not come back.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	
	public GameObject door;
	public GameObject lamp;
	public GameObject mylight;
	
	private bool near;
	public bool buton;
	
	public AudioSource BSrc;
	public AudioSource DSrc;
	
	public GameObject msg;
	public float  timer;
	public bool look;
	
	
	public bool stop;
	
	public bool onepress;
	

	void Update () 
	{
		GameObject pauz = GameObject.Find("Pause");
		Pause pauzscript = pauz.GetComponent<Pause>();
		
		GameObject player = GameObject.Find("Player");
		
		LookAtObj lookAt = player.GetComponentInChildren<LookAtObj>();
		look = lookAt.look_at_switch;
		
		
		if(near)
		{
			if(!buton)
			{
				if(!stop)
				{
					if(look)
					{
					msg.SetActive(true);
					msg.guiText.text = "Press \" E \" to use";
						if(Input.GetKeyDown(KeyCode.E))
						{
						if(!pauzscript.paused)
						{
							if(door.name == "Door1") // если первая
							{
								buton = true;
								msg.SetActive(false);
								msg.guiText.text = "Something is opened";
								door.SetActive(false);
								lamp.renderer.material.color = new Color(0, 1, 0.3f);
								mylight.light.color = new Color(0, 1, 0.3f);
								stop = true;
								BSrc.audio.Play();
								DSrc.audio.PlayDelayed(0.3f);
							}
							
							
							
							else // если вторая
							{
								msg.SetActive(false);
								// onepress keeps the timed block below from running, so buton
								// stays true and no follow-up text is shown.
								onepress = true;
								buton = true;
								door.SetActive(false);
								lamp.renderer.material.color = new Color(0, 1, 0.3f);
								mylight.light.color = new Color(0, 1, 0.3f);
								stop = true;
								BSrc.audio.Play();
								DSrc.audio.PlayDelayed(0.3f);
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
		
		if(!onepress)
		{
			if(buton)
			{
				timer += Time.deltaTime;
			}
			
			// Only when onepress is false: about 1 s after the press the message shows, and after
			// 3 s it hides and buton is cleared again.
			if(timer > 1 && buton)
			{
			msg.SetActive(true);
			}
			
			if(timer > 3 && buton)
			{
			msg.SetActive(false);
			timer = 0;
			buton = false;
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			near = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			msg.SetActive(false);
			near = false;
		}
	}
}
