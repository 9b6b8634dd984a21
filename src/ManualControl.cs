using UnityEngine;

public class ManualControl : MonoBehaviour {

		public EasyJoystick Joystick;
	
	// Update is called once per frame
	void Update () {

		// Without an assigned joystick, keyboard input is ignored.
		if( Joystick != null )
		{
		// Manual Control
		Joystick.On_Manual(new Vector2(Input.GetAxis("Horizontal"),Input.GetAxis("Vertical")));
		}
	}
}
