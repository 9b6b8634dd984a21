using UnityEngine;

public class JumpPlay : MonoBehaviour {
	bool jump;
	Animator anim;
	public AudioClip jumpPlay;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void On_ButtonDown(string buttonName){
		if (buttonName.Equals("btn_jump")) {
			// The sound plays on every press, even when no jump follows.
			audio.PlayOneShot (jumpPlay);
			if((jump==true)&&(!anim.GetBool("nam")))
			{
				anim.SetBool("nhay",true);
				rigidbody2D.AddForce(new Vector2(0,350));
			}
		}
	}
	void StopJump(){
		anim.SetBool("nhay",false);
	}
	void OnCollisionEnter2D(Collision2D col1) 
	{
		if(col1.gameObject.name=="map4")
		{
			jump=true;
		}
	}
	/// <summary>
	/// Leaving map4 clears jump.
	/// </summary>
	void OnCollisionExit2D(Collision2D col1)
	{
		if(col1.gameObject.name=="map4")
		{
			jump=false;
		}
	}
}
