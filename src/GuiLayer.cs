/*
 * Draws a caption bar and a Main menu button that loads the StartMenu scene.
 */
using UnityEngine;

public class GuiLayer : MonoBehaviour {
	
		// Layer gui
	void OnGUI(){
		// Maps a 1024x768 layout onto any screen size.
		GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width /1024f,Screen.height/768f,1));
		
		GUI.Box(new Rect(0,-4,1024f,30), "");
		GUILayout.Label("Multi layers/camera example and reserved area");
		
		if( GUI.Button( new Rect(412f,700,200,50),"Main menu")){
			Application.LoadLevel("StartMenu");
			
		}
		
	}
	
	
}
