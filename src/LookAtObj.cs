/*
 * Casts a 5-unit ray forward each frame. A hit on a Key, Door or Switch tag sets that flag, and a
 * hit on an Untagged or Player object clears all three.
 */
using UnityEngine;

public class LookAtObj : MonoBehaviour {
	
	public bool look_at_key;
	public bool look_at_door;
	public bool look_at_switch;
	
	void Update () 
	{
	RaycastHit hit;
	
	Vector3 fwd = transform.TransformDirection(Vector3.forward);
	Debug.DrawRay(transform.position, fwd);
	
		// On a miss, or on any other tag, the flags keep their previous values.
		if (Physics.Raycast (transform.position, fwd, out hit, 5))
		{
			if (hit.transform.tag == "Key")
			{
				look_at_key = true;
		
			}
			if (hit.transform.tag == "Door")
			{
				look_at_door = true;
		
			}
			if (hit.transform.tag == "Switch")
			{
				look_at_switch = true;
		
			}
			
			if (hit.transform.tag == "Untagged" || hit.transform.tag == "Player")
			{
				look_at_key = false;
				look_at_door = false;
				look_at_switch = false;
			}
	
		}
	}
}
