/*
 * On each player entry, decides whether the enemy appears at target1: rand = Random.Range(M, N),
 * and only a 1 shows it.
 */
using UnityEngine;

public class Trig1 : MonoBehaviour {
	
	public GameObject enemy;
	public Transform target1;
	
	public int rand;
	
	public int N;
	public int M;
	
	void Start ()
	{
	M = 2;
	N = 2;
	}
	
	void Update ()
	{
		GameObject butTrig1 = GameObject.Find ("ButTrig1");
		Button button1 = butTrig1.GetComponent<Button>();
		if(button1.buton)
		{
		M = 1;
		N = 10;
		}
		
		
		GameObject butTrig2 = GameObject.Find ("ButTrig2");
		Button button2 = butTrig2.GetComponent<Button>();
		if(button2.buton)
		{
		N = 7;
		}
		
		
		GameObject butTrig3 = GameObject.Find ("ButTrig3");
		Button button3 = butTrig3.GetComponent<Button>();
		if(button3.buton)
		{
		N = 5;
		}
		
		
		GameObject butTrig4 = GameObject.Find ("ButTrig4");
		Button button4 = butTrig4.GetComponent<Button>();
		if(button4.buton)
		{
		N = 3;
		}
		
	}
	
	void OnTriggerEnter(Collider other)
	{
	// From M=N=2 this returns 2, so the enemy never appears. After the first button, M=1 and N=10
	// give 1 chance in 9; later buttons cut N to 7, 5 or 3, where N=3 gives 1 in 2.
	rand = Random.Range(M, N);
	
		if(other.tag == "Player")
		{
			if(rand==1)
			{
			enemy.transform.position = target1.position;
			}
			// Rotated and activated on every entry, then deactivated again in the same call when
			// rand is not 1.
			enemy.transform.rotation = target1.rotation;
			enemy.SetActive(true);
			
			if(rand!=1)
			{
			enemy.SetActive(false);
			}
		}
	}
}
