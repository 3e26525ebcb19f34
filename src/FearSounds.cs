/*
 * Plays a random FClip at half volume every 10 s for as long as the object lives.
 */
using UnityEngine;
using System.Collections;

public class FearSounds : MonoBehaviour {
	
	public AudioSource FSource;
	public AudioClip[] FClip;
	
	
	IEnumerator Start () 
	{
	
		while(true)
		{
		FSource.audio.PlayOneShot(FClip[Random.Range(0, FClip.Length)], 0.5f);
		
		yield return new WaitForSeconds(10);
		}
	
	
	}
}
