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
	
	/// <summary>
	/// Range(M,N) excludes N, so the default 2,2 always gives 2 and the enemy never spawns.
	/// ButTrig1 makes it 1 in 9. Later switches override N in order: 1 in 6, 1 in 4, 1 in 2.
	/// </summary>
	void Update ()
	{
		GameObject button = GameObject.Find ("ButTrig1");
		Button button1 = button.GetComponent<Button>();
		if(button1.buton)
		{
		M = 1;
		N = 10;
		}
		
		
		GameObject button2 = GameObject.Find ("ButTrig2");
		Button button3 = button2.GetComponent<Button>();
		if(button3.buton)
		{
		N = 7;
		}
		
		
		GameObject button4 = GameObject.Find ("ButTrig3");
		Button button5 = button4.GetComponent<Button>();
		if(button5.buton)
		{
		N = 5;
		}
		
		
		GameObject button6 = GameObject.Find ("ButTrig4");
		Button button7 = button6.GetComponent<Button>();
		if(button7.buton)
		{
		N = 3;
		}
		
	}
	
	void OnTriggerEnter(Collider other)
	{
	rand = Random.Range(M, N);
	
		if(other.tag == "Player")
		{
			if(rand==1)
			{
			enemy.transform.position = target1.position;
			}
			// Rotation is set on every entry. The enemy ends up active only when rand is 1.
			enemy.transform.rotation = target1.rotation;
			enemy.SetActive(true);
			
			if(rand!=1)
			{
			enemy.SetActive(false);
			}
		}
	}
}
