/*
 * While the controller moves faster than 2.4 units per second, plays a random footstep at half
 * volume every speed seconds; otherwise it checks again next frame.
 */
using UnityEngine;
using System.Collections;

public class Steps : MonoBehaviour {
	
	public CharacterController player;
	public float speed;
	
	public AudioSource steps;
	
	public AudioClip[] stpsnd;
	
	IEnumerator Start ()
	{
		
		while(true)
		{
			if(player.velocity.magnitude > 2.4f)
			{
				steps.audio.PlayOneShot(stpsnd[Random.Range(0, stpsnd.Length)], 0.5f);
				yield return new WaitForSeconds(speed);
			}
			else
			{
				yield return 0;
			}
		}
	}
}
