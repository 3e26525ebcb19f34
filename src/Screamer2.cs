/*
 * Plays the heartbeat once, when the player enters after the key is taken. As timer falls from 2,
 * the volume fades from 0.4 by 0.1 per second, and the sound stops below -3 with the volume
 * restored to 0.5.
 */
using UnityEngine;

public class Screamer2 : MonoBehaviour {
	
	public AudioSource heart;
	
	private bool start;
	private bool played;
	private float  timer;
	
	public GameObject door;
	
	void Start ()
	{
	timer = 2;
	start = false;
	played = false;
	}
	
	void Update ()
	{
		if(start)
		{
		timer -= Time.deltaTime;
		}
		
		if(timer < 1)
		{
			heart.audio.volume = 0.4f;
		}
		
		if(timer < 0)
		{
		heart.audio.volume = 0.3f;
		}
		if(timer < -1)
		{
		heart.audio.volume = 0.2f;
		}
		if(timer < -2)
		{
		heart.audio.volume = 0.1f;
		}
		
		if(timer < -3)
		{
		start = false;
		heart.audio.Stop();
		timer = 2;
		heart.audio.volume = 0.5f;
		}
		
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		// Entering before the key is taken leaves played false, so a later entry can still trigger
		// it.
		DoorText doorText = door.GetComponent<DoorText>();
		if(other.tag == "Player")
		{
		if(!played && doorText.key)
		{
		start = true;
		
		heart.audio.Play();
		
		played = true;
		}
		}
	}
}
