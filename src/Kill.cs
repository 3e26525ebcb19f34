/*
 * Runs the death sequence while the player stays in this trigger, with timer counting down from 5.
 * Below 3.5 the flashlight goes off, the eyes show, and movement, flashlight and both mouse looks
 * are locked. Below 2 the camera turns to LookAt and target moves to KillPoint. Below 0 the
 * flashlight flickers, below -3 the eyes return, and below -4.5 scene 0 loads. Leaving the trigger
 * undoes all of this.
 */
using UnityEngine;

public class Kill : MonoBehaviour {
	
	public bool kill;
	public GameObject enemy;
	public Transform player;
	public float  timer;
	public bool start;
	public GameObject eyes;
	
	public GameObject fl;
	public Transform target;
	
	public AudioSource SRyk;
	public AudioSource SScary;
	
	public bool can_stop = true;
	
	void Start ()
	{
	start = false;
	timer = 5;
	eyes.SetActive(false);
	}

	void Update ()
	{
		GameObject main = GameObject.Find ("Main Camera");
		
		if(start)
		{
		timer -= Time.deltaTime;
		}
		
		// Stages are separate ifs, so they stack. At timer 1.0 this block turns the eyes on and
		// the next turns them off in the same frame, so they stay hidden until below -3.
		if(timer < 3.5)
		{
		fl.SetActive(false);
		eyes.SetActive(true);
		GameObject player1 = GameObject.Find ("Player");
		CharacterMotor motor = player1.GetComponent<CharacterMotor>();
		motor.canControl = false;
		light light1 = player1.GetComponent<light>();
		light1.CanOn = false;
		
		
		MouseLook mouselook = player1.GetComponent<MouseLook>();
		mouselook.enabled = false;
		
		MouseLook mouselook1 = main.GetComponent<MouseLook>();
		mouselook1.enabled = false;
		}
		
		
		if(timer < 2)
		{
		eyes.SetActive(false);
		
		GameObject slook = GameObject.Find ("LookAt");
		main.transform.LookAt(slook.transform.position);
		
		GameObject point = GameObject.Find ("KillPoint");
		target.transform.position = point.transform.position;
		}
		
		if(timer < 0)
		{
		fl.SetActive(true);
		}
		
		if(timer < -0.1f)
		{
		fl.SetActive(false);
		}
		if(timer < -3)
		{
		eyes.SetActive(true);
		}
		if(timer < -4.5f)
		{
		Application.LoadLevel(0);
		}
		
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
		can_stop = false;
		start = true;
		SRyk.audio.PlayDelayed(1.5f);
		SScary.audio.PlayDelayed(8f);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
		can_stop = true;
		start = false;
		timer = 5;
		SRyk.audio.Stop();
		SScary.audio.Stop();
		eyes.SetActive(false);
		enemy.SetActive(false);
		
		GameObject player1 = GameObject.Find ("Player");

			CharacterMotor motor = player1.GetComponent<CharacterMotor>();
			motor.canControl = true;
			
			MouseLook mouselook = player1.GetComponent<MouseLook>();
			mouselook.enabled = true;
			
			light light1 = player1.GetComponent<light>();
			light1.CanOn = true;
		}
	}
}
