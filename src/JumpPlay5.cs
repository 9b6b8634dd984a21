/*
 * Each physics step checks for walkable ground under groundCheck, and the jump button acts on that
 * result: when grounded it either launches the player and sets "nhay", or, while "nam" is set,
 * repositions the player and clears "nam".
 */
using UnityEngine;

public class JumpPlay5 : MonoBehaviour {
	public static bool jump;
	Animator anim;
	public Transform groundCheck;
	public float groundCheckRadius=0.2f;
	public LayerMask walkableLayerMask; 
	private bool isOnGround;
	public AudioClip jumpPlay;
	// Use this for initialization
	
	void Start () {
		anim = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
		
	}
	void FixedUpdate (){
		isOnGround=Physics2D.OverlapCircle(groundCheck.position,groundCheckRadius,walkableLayerMask);
		// Collisions between the "play" and "background" layers are ignored while airborne or
		// rising.
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("play"),LayerMask.NameToLayer("background"),!isOnGround||rigidbody2D.velocity.y>0);
	}
	void On_ButtonDown(string buttonName){
		if (buttonName.Equals("btn_jump")) {
			audio.PlayOneShot(jumpPlay);
			if(isOnGround==true&&(!anim.GetBool("nam")))
			{
				rigidbody2D.velocity=new Vector2(0,1);
				anim.SetBool("nhay",true);
				rigidbody2D.AddForce(new Vector2(0,350));
			}
			else if(isOnGround==true&&(anim.GetBool("nam")))
			{
				// The vertical position is taken from ControlPlayer1.y, offset by -0.4.
				gameObject.transform.position=new Vector3(gameObject.transform.position.x,ControlPlayer1.y-0.4f,gameObject.transform.position.z);
				anim.SetBool("nam",false);
			}
		}
	}
	void StopJump(){
		anim.SetBool("nhay",false);
	}

}
