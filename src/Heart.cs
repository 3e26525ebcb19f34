using UnityEngine;
using System.Collections;

public class Heart : MonoBehaviour {
	
	public AudioSource SHeart;
	
	/// <summary>
	/// Any collider entering stops a running fade and restarts the heartbeat at 0.5 volume after 0.2 s.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		StopAllCoroutines();
		SHeart.audio.volume=0.5f;
		SHeart.audio.PlayDelayed(0.2f);
	}
	
	/// <summary>
	/// Volume falls by 0.1 every 0.5 s and reaches 0 after 2.5 s.
	/// </summary>
	IEnumerator OnTriggerExit(Collider other)
	{
		yield return new WaitForSeconds(0.5f);
		SHeart.audio.volume = 0.4f;
		
		yield return new WaitForSeconds(0.5f);
		SHeart.audio.volume = 0.3f;
		
		yield return new WaitForSeconds(0.5f);
		SHeart.audio.volume = 0.2f;
		
		yield return new WaitForSeconds(0.5f);
		SHeart.audio.volume = 0.1f;
		
		yield return new WaitForSeconds(0.5f);
		SHeart.audio.volume = 0;
	}
}
