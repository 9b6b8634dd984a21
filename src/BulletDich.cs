/*
 * Moves the object along local negative X at 4 units per second, destroying it after one real-time
 * second.
 */
using UnityEngine;

public class BulletDich : MonoBehaviour
{
	float startTime;
	
	void Start () {
	
		startTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.realtimeSinceStartup - startTime < 1){
		
			transform.Translate (new Vector3(-1,0,0)*4*Time.deltaTime);
		}
		else 
		{
			Destroy(this.gameObject);
		}
	}
}
