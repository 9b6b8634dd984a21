using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Second shot type: same hit rules, but no sound, effect or score.
/// </summary>
public class Bullet1 : MonoBehaviour {


	/// <summary>
	/// Separate from Bullet.sodan, so the two shot types never add to each other's count. Holds the
	/// hits of the enemy being touched, read from sodanTheoDich.
	/// </summary>
	public static int sodan;
	/// <summary>
	/// Each enemy's hits so far, so hits on one enemy never count toward another.
	/// </summary>
	static Dictionary<GameObject, int> sodanTheoDich = new Dictionary<GameObject, int>();


	// Use this for initialization

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter2D(Collider2D col2)
	{
		sodanTheoDich.TryGetValue(col2.gameObject, out sodan);
		if (col2.gameObject.name == "dich8" ) 
	{ sodan++;
			// The bullet always goes on contact. Only the enemy waits for the threshold.
			Destroy (gameObject);
		
		if(sodan>=3)
		{Destroy(col2.gameObject);
		sodan=0;}
		
	}


		
		
		if (col2.gameObject.name == "dich8_1" ) 
		{		
			
			Destroy (gameObject);
			Destroy(col2.gameObject);
			
		}
		
		
		
		
		
		
		
		
		if (col2.gameObject.name == "dich3" ) 
	{ sodan++;
			Destroy (gameObject);
		
		if(sodan>=3)
		{Destroy(col2.gameObject);
		sodan=0;}
		
	}
		
		
		if (col2.gameObject.name == "dich4" ) 
	{ sodan++;
			Destroy (gameObject);
		
		if(sodan>=3)
		{Destroy(col2.gameObject);
		sodan=0;}
		
	}
		
		
		
		
	if (col2.gameObject.name == "dich6" ) 
	{ sodan++;
			Destroy (gameObject);
		
		if(sodan>=5)
		{Destroy(col2.gameObject);
		sodan=0;}
		
	}
		
		
		
	if (col2.gameObject.name == "dich1" ) 
	{ 
			
			
			Destroy (gameObject);
			Destroy(col2.gameObject);
		
	}
	
	
	
	
	if (col2.gameObject.name == "dich2" ) 
	{
			
			
			Destroy (gameObject);
			Destroy(col2.gameObject);
		 }
		
		
		if (col2.gameObject.name == "dich5" ) 
	{ sodan++;
			Destroy (gameObject);
		
		if(sodan>=5)
		{Destroy(col2.gameObject);
		sodan=0;}
		
	}
		
		
		
		
	if (col2.gameObject.name == "dich7" ) 
	{
			
			
			Destroy (gameObject);
			Destroy(col2.gameObject);
		 
	}
		if (sodan > 0) sodanTheoDich[col2.gameObject] = sodan; else sodanTheoDich.Remove(col2.gameObject);
	}

}
