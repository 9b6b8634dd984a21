/*
 * Moves three bullet objects as a spread for one real-time second, then destroys the object
 * holding this script. The base direction is copied once from ControlPlayer1.huongdan at start,
 * while ControlPlayer1.angle is read every frame to pick offsets that fan bull1 and bull3 around
 * bull2, which follows the base direction unchanged.
 */
using UnityEngine;

public class Bullets3Toa : MonoBehaviour {
	
	float startTime;
	
	/// <summary>
	/// Base travel direction, snapshot at Start; later changes to ControlPlayer1.huongdan do not
	/// steer bullets already fired.
	/// </summary>
	Vector3 chieu;
	public static int sodan;
	/// <summary>
	/// Bullets assigned in the Inspector; each may be null or destroyed, so every move is guarded.
	/// </summary>
	public GameObject bull1;
	public GameObject bull2;
	public GameObject bull3;


	// Use this for initialization
	void Start () {
		// Unscaled clock, so the one-second lifetime ignores Time.timeScale even though movement
		// uses scaled deltaTime.
		startTime = Time.realtimeSinceStartup;
		
		chieu = ControlPlayer1.huongdan;
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// Angle bands are tested from highest down, so the first matching threshold wins; an angle
		// at or below -180 moves nothing but still expires.
		if(Time.realtimeSinceStartup - startTime < 1){
			if(ControlPlayer1.angle >150){
				
				if(bull1!=null){
					
								bull1.transform.Translate ((chieu+ new Vector3(0,0.3f,0))*4*Time.deltaTime);
				}
				if(bull2!=null){
					// The middle bullet always travels along chieu alone, at 4 units per scaled
					// second.
					bull2.transform.Translate ((chieu+new Vector3(0,0,0))*4*Time.deltaTime);
				}
				if(bull3!=null){
					bull3.transform.Translate ((chieu+new Vector3(0,-0.3f,0))*4*Time.deltaTime);
				}
				
			}
			
			else if(ControlPlayer1.angle >120){
				
				if(bull1!=null){
					
									// Example: with chieu (1,0,0) and angle 130, bull1 moves by
									// (1.3,0.3,0) times 4, about 5.2 right and 1.2 up per second
									// in local space.
									bull1.transform.Translate ((chieu+ new Vector3(0.3f,0.3f,0))*4*Time.deltaTime);
				}
				if(bull2!=null){
					bull2.transform.Translate ((chieu+new Vector3(0,0,0))*4*Time.deltaTime);
				}
				if(bull3!=null){
					bull3.transform.Translate ((chieu+new Vector3(-0.3f,-0.3f,0))*4*Time.deltaTime);
				}
				
			}
			else if(ControlPlayer1.angle >60){
				
				// Between 60 and 120 the offsets are horizontal, spreading the side bullets left
				// and right rather than up and down.
				if(bull1!=null){
					
									bull1.transform.Translate ((chieu+ new Vector3(-0.3f,0,0))*4*Time.deltaTime);
				}
				if(bull2!=null){
					bull2.transform.Translate ((chieu+new Vector3(0,0,0))*4*Time.deltaTime);
				}
				if(bull3!=null){
					bull3.transform.Translate ((chieu+new Vector3(0.3f,0,0))*4*Time.deltaTime);
				}
				
			}
			else if(ControlPlayer1.angle >30){
				
				if(bull1!=null){
					
									bull1.transform.Translate ((chieu+ new Vector3(-0.3f,0.3f,0))*4*Time.deltaTime);
				}
				if(bull2!=null){
					bull2.transform.Translate ((chieu+new Vector3(0,0,0))*4*Time.deltaTime);
				}
				if(bull3!=null){
					bull3.transform.Translate ((chieu+new Vector3(0.3f,-0.3f,0))*4*Time.deltaTime);
				}
				
			}
			else
			if(ControlPlayer1.angle >-30 && ControlPlayer1.angle <=30){
				
				if(bull1!=null){
					
									bull1.transform.Translate ((chieu+ new Vector3(0,0.3f,0))*4*Time.deltaTime);
				}
				if(bull2!=null){
					bull2.transform.Translate ((chieu+new Vector3(0,0,0))*4*Time.deltaTime);
				}
				if(bull3!=null){
					bull3.transform.Translate ((chieu+new Vector3(0,-0.3f,0))*4*Time.deltaTime);
				}
				
				
			}
			else
			
			if(ControlPlayer1.angle >-60){
				
				if(bull1!=null){
					
									bull1.transform.Translate ((chieu+ new Vector3(0.3f,0.3f,0))*4*Time.deltaTime);
				}if(bull2!=null){
					bull2.transform.Translate ((chieu+new Vector3(0,0,0))*4*Time.deltaTime);
				}
				if(bull3!=null){
					bull3.transform.Translate ((chieu+new Vector3(-0.3f,-0.3f,0))*4*Time.deltaTime);
				}
				
			}
			else
			
			if(ControlPlayer1.angle >-90){
				
				if(bull1!=null){
					
									bull1.transform.Translate ((chieu+ new Vector3(0,0.3f,0))*4*Time.deltaTime);
				}
				if(bull2!=null){
					bull2.transform.Translate ((chieu+new Vector3(0,0,0))*4*Time.deltaTime);
				}
				if(bull3!=null){
					bull3.transform.Translate ((chieu+new Vector3(0,-0.3f,0))*4*Time.deltaTime);
				}
			}
			else
			if(ControlPlayer1.angle >-120){
				
				
				if(bull1!=null){
					
									bull1.transform.Translate ((chieu+ new Vector3(0,0.3f,0))*4*Time.deltaTime);
				}
				if(bull2!=null){
					bull2.transform.Translate ((chieu+new Vector3(0,0,0))*4*Time.deltaTime);
				}
				if(bull3!=null){
					bull3.transform.Translate ((chieu+new Vector3(0,-0.3f,0))*4*Time.deltaTime);
				}
			}
			else
			if(ControlPlayer1.angle >-150){
				
				if(bull1!=null){
					
									bull1.transform.Translate ((chieu+ new Vector3(-0.3f,0.3f,0))*4*Time.deltaTime);
				}
				if(bull2!=null){
					bull2.transform.Translate ((chieu+new Vector3(0,0,0))*4*Time.deltaTime);
				}
				if(bull3!=null){
					bull3.transform.Translate ((chieu+new Vector3(0.3f,-0.3f,0))*4*Time.deltaTime);
				}
			}
			else
			if(ControlPlayer1.angle >-180){
				if(bull1!=null){
					
									bull1.transform.Translate ((chieu+ new Vector3(0,0.3f,0))*4*Time.deltaTime);
				}if(bull2!=null){
					bull2.transform.Translate ((chieu+new Vector3(0,0,0))*4*Time.deltaTime);
				}
				if(bull3!=null){
					bull3.transform.Translate ((chieu+new Vector3(0,-0.3f,0))*4*Time.deltaTime);
				}
				
			}
			
			
			
			
		}
		else 
		{
			// Removes the object carrying this script once a real-time second has passed since
			// Start.
			Destroy(this.gameObject);
		}
	}
}
