/*
 * Loads the StartMenu scene whenever any EasyButton is released, because the button name is never
 * checked.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
	void OnEnable()
	{
		EasyButton.On_ButtonUp += On_ButtonUp;
	}
	
	void OnDisable()
	{
		EasyButton.On_ButtonUp -= On_ButtonUp;
	}
	
	void OnDestroy()
	{
		EasyButton.On_ButtonUp -= On_ButtonUp;
	}
	
	void On_ButtonUp( string buttonName )
	{
		Application.LoadLevel("StartMenu");
	}
}
