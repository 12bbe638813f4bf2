/*
 * Draws a pause button and, once pressed, a pause or options panel chosen by the showmenu and
 * optionmenu flags, all on a fixed canvas scaled to the screen.
 */
using UnityEngine;

public class pause1 : MonoBehaviour 
{
	public float originalWidth = 640;
	public float originalHeight = 400;
	private Vector3 scale;
	public Texture2D resume, mainmenu, pause, options, back;
	public float volume = 0.8f;
	public bool showmenu;
	public bool optionmenu;

	void OnGUI()
	{
		
		// Example: on a 1280x800 screen scale is 2,2, so the 580,30 pause button lands at 1160,60.
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
	
		if (GUI.Button(new Rect(580, 30, 30, 30), pause))
		{
			Time.timeScale = 0;
			showmenu = true;
		}

		if(showmenu)
		{
			if (GUI.Button (new Rect(220, 200, 200, 50), resume))
			{		
				Time.timeScale = 1;
				showmenu = false;	
			}
			if (GUI.Button (new Rect(220, 260, 200, 50), options))
				optionmenu = true;

			if (GUI.Button (new Rect(220, 320, 200, 50), mainmenu))
			{
				Time.timeScale = 1;
				Application.LoadLevel("menuscene1");
			}
		}
		if(optionmenu)
		{
			// Hiding the pause menu here stops its Main Menu button at 220,320 from sitting under
			// the Back button.
			showmenu = false;
			GUI.Label(new Rect(290, 240, 200, 50),"Volume");
			volume = GUI.HorizontalSlider(new Rect(220, 280, 200, 30),volume,0,1);

			AudioListener.volume = volume;
			if(GUI.Button (new Rect(220, 320, 200, 50), back))
			{
				showmenu = true;
				optionmenu = false;
			}
		}
		GUI.matrix = svMat;
	}	
}
