/*
 * Stages a one-time jump scare. Start places this trigger at pos1 (position and rotation) or at
 * pos2 (position only); the int Random.Range(1,3) returns 1 or 2. The player's first entry freezes
 * movement, moves the monster to target, shows it with the eyes, hides KillTrig and plays as2.
 * Counting down from 2, below 1.8 the monster and eyes hide and KillTrig and the flashlight
 * return. Below 1 control returns, and as2 fades from 0.4 to 0.1 before stopping below -3.
 */
using UnityEngine;

public class Screamer : MonoBehaviour {
	public AudioSource as2;
	public bool played;
	public GameObject monster;
	public GameObject target;
	public GameObject kill;
	public GameObject eyes;
	public float  timer;
	public bool start;
	public GameObject flight;
	
	public Transform pos1;
	public Transform pos2;
	
	public int RandPos;
	
	void Start ()
	{
	RandPos = Random.Range(1,3);
	
	if(RandPos == 1)
	{
	gameObject.transform.position = pos1.position;
	
	gameObject.transform.rotation = pos1.rotation;
	}
	else
	{
	gameObject.transform.position = pos2.position;
	}
	
	monster = GameObject.Find ("Monster");
	kill = GameObject.Find ("KillTrig");
	timer = 2;
	start = false;
	}
	
	void Update ()
	{
		GameObject player = GameObject.Find ("Player");
			CharacterMotor motor = player.GetComponent<CharacterMotor>();
	
		if(start)
		{
		timer -= Time.deltaTime;
		}
		
		if(timer < 1.8)
		{
		kill.SetActive(true);
		eyes.SetActive(false);
		flight.SetActive(true);
		monster.SetActive(false);
		}
		
		if(timer < 1)
		{
			motor.canControl = true;
			as2.audio.volume = 0.4f;
		}
		
		if(timer < 0)
		{
		as2.audio.volume = 0.3f;
		}
		if(timer < -1)
		{
		as2.audio.volume = 0.2f;
		}
		if(timer < -2)
		{
		as2.audio.volume = 0.1f;
		}
		
		if(timer < -3)
		{
		start = false;
		as2.audio.Stop();
		timer = 2;
		as2.audio.volume = 0.5f;
		}
		
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
		if(!played)
		{
		start = true;
		
		GameObject player = GameObject.Find ("Player");
			CharacterMotor motor = player.GetComponent<CharacterMotor>();
			motor.canControl = false;
		
		monster.transform.position = target.transform.position;
		monster.transform.rotation = target.transform.rotation;
		
		kill.SetActive(false);
		monster.SetActive(true);
		eyes.SetActive(true);
		
		as2.audio.Play();
		
		played = true;
		}
		}
	}
}
