using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the first shot type, which counts hits and scores the enemy.
/// </summary>
public class Bullet : MonoBehaviour
{ 
	float startTime;
	Vector3 chieu;
	/// <summary>
	/// Hits taken by the enemy that this shot touches, read from sodanTheoDich and reset to 0 when
	/// that enemy is destroyed.
	/// </summary>
	public static int sodan;
	/// <summary>
	/// Each enemy's hits so far, so hits on one enemy never count toward another.
	/// </summary>
	static Dictionary<GameObject, int> sodanTheoDich = new Dictionary<GameObject, int>();
	public AudioClip no;


	public GameObject die;
	
	// Use this for initialization
	void Start () 
	{
		// Real time ignores Time.timeScale, so the one-second life keeps running even when game
		// time is scaled.
		startTime = Time.realtimeSinceStartup;
		// The aim is copied once at spawn, so later aim changes don't bend this shot.
		chieu =  ControlPlayer1.huongdan;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Time.realtimeSinceStartup - startTime < 1f) {//thời gian tồn tại của viên đạn là 1s
						// Moves 4 times chieu per second, so about 4 times its length over the
						// one-second life.
						transform.Translate (chieu * 4f * Time.deltaTime);
				} else {
						Destroy (gameObject);
				}
	}

	void OnTriggerEnter2D(Collider2D col2)
	{
		sodanTheoDich.TryGetValue(col2.gameObject, out sodan);
		if (col2.gameObject.name == "dich8" ) 
	{ sodan++;//số lượt bắn vào 1 enemy
		// A hit that doesn't kill removes the bullet at once. A killing hit delays removal 0.8s so
		// the bullet's own audio can play the explosion, and turns its collider off so it hits no
		// other enemy meanwhile.
		if(sodan>=3)
		{Destroy (gameObject,0.8f);//destroy viên đạn
		collider2D.enabled = false;
		audio.PlayOneShot (no);//tiếng nổ khi trúng enemy
			PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")+100);//tăng số điểm khi bắn trúng enemy
		Destroy(col2.gameObject);//destroy enemy khi trúng đạn 3 lần
	  	// Reading the enemy position here still works because Destroy only takes effect at the end
	  	// of the frame.
	  	Destroy(Instantiate(die,col2.gameObject.transform.position,Quaternion.identity),0.5f);//hiệu ứng nổ khi enemy bị destroy
		sodan=0;}
		else
		{Destroy (gameObject);}
	}	//tiêu diệt EMEMY

		
		// One-hit enemies never touch sodan.
		if (col2.gameObject.name == "dich8_1" ) //ptdn trúng đạn 1 lần là destroy enemy luôn 
		{		
			audio.PlayOneShot (no);
			PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")+100);
			Destroy (gameObject,0.8f);
			collider2D.enabled = false;
			Destroy(col2.gameObject);
			Destroy(Instantiate(die,col2.gameObject.transform.position,Quaternion.identity),0.5f);

		}
		







		if (col2.gameObject.name == "dich3" ) 
	{ sodan++;
		if(sodan>=3)
		{
			audio.PlayOneShot (no);
			Destroy (gameObject,0.8f);
			collider2D.enabled = false;
			PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")+200);
		Destroy(col2.gameObject);
	  	Destroy(Instantiate(die,col2.gameObject.transform.position,Quaternion.identity),0.5f);
		sodan=0;}
		else
		{Destroy (gameObject);}
	}



		
		
		if (col2.gameObject.name == "dich4" ) 
	{ sodan++;
		if(sodan>=3)
		{	audio.PlayOneShot (no);
			Destroy (gameObject,0.8f);
			collider2D.enabled = false;
			PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")+200);
		Destroy(col2.gameObject);
	  	Destroy(Instantiate(die,col2.gameObject.transform.position,Quaternion.identity),0.5f);
		sodan=0;}
		else
		{Destroy (gameObject);}
	}



	
	// dich6 and dich5 take 5 hits and give 300. dich3 and dich4 give 200 after 3 hits.
	if (col2.gameObject.name == "dich6" ) 
	{ sodan++;
		if(sodan>=5)
		{	audio.PlayOneShot (no);
			Destroy (gameObject,0.8f);
			collider2D.enabled = false;
			PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")+300);
		Destroy(col2.gameObject);
	  	Destroy(Instantiate(die,col2.gameObject.transform.position,Quaternion.identity),0.5f);
		sodan=0;    }
		else
		{Destroy (gameObject);}
	}



	if (col2.gameObject.name == "dich1" ) 
	{ 
		audio.PlayOneShot (no);
			Destroy (gameObject,0.8f);
			collider2D.enabled = false;
			PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")+100);
		Destroy(col2.gameObject);
	  	Destroy(Instantiate(die,col2.gameObject.transform.position,Quaternion.identity),0.5f); }
	

	

	if (col2.gameObject.name == "dich2" ) 
	{audio.PlayOneShot (no);
			Destroy (gameObject,0.8f);
			collider2D.enabled = false;
			PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")+100);
		Destroy(col2.gameObject);
	  	Destroy(Instantiate(die,col2.gameObject.transform.position,Quaternion.identity),0.5f); }


		if (col2.gameObject.name == "dich5" ) 
	{ sodan++;
		if(sodan>=5)
		{ audio.PlayOneShot (no);
			Destroy (gameObject,0.8f);
			collider2D.enabled = false;
			PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")+300);
		  Destroy(col2.gameObject);
	  	  Destroy(Instantiate(die,col2.gameObject.transform.position,Quaternion.identity),0.5f);  sodan=0;
		}
		else
		{Destroy (gameObject);}
	}


	 
	
	if (col2.gameObject.name == "dich7" ) 
	{
		audio.PlayOneShot (no);
		Destroy (gameObject,0.8f);
		collider2D.enabled = false;
			PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")+100);
		Destroy(col2.gameObject);
	  	Destroy(Instantiate(die,col2.gameObject.transform.position,Quaternion.identity),0.5f); }
		if (sodan > 0) sodanTheoDich[col2.gameObject] = sodan; else sodanTheoDich.Remove(col2.gameObject);
	}



	
	
	
	



	

	
}
