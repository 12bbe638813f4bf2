/*
 * Draws a level-select carousel with OnGUI: arrow buttons step slide through six pages, and the
 * picture button of the current page loads its scene.
 */
using System;
using UnityEngine;

[Serializable]
public class lveee : MonoBehaviour
{
	public float originalWidth = 640f;
	public float originalHeight = 400f;
	private Vector3 scale;
	public GUISkin mySkin;
	public Texture2D level1;
	public Texture2D level2;
	public Texture2D level3;
	public Texture2D level4;
	public Texture2D level5;
	public Texture2D level6;
	public int slide;
	public void OnGUI()
	{
		GUI.skin = mySkin;
		// Maps the 640x400 layout onto the screen; at 1280x800 both factors are 2, so x 560 draws
		// at 1120.
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		Matrix4x4 matrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		// Clamping runs before the arrows, so a click can leave slide at 6 or -1 until the next
		// OnGUI call, which draws no picture.
		if (slide > 5)
		{
			slide = 5;
		}
		if (slide < 0)
		{
			slide = 0;
		}
		if (GUI.Button(new Rect(560, 200, 70, 50), ">"))
		{
			slide++;
		}
		if (GUI.Button(new Rect(15, 200, 70, 50), "<"))
		{
			slide--;
		}
		if (slide == 0 && GUI.Button(new Rect(100, 30, 440, 300), level1))
		{
			Application.LoadLevel("level 2");
		}
		if (slide == 1 && GUI.Button(new Rect(100, 30, 440, 300), level2))
		{
			Application.LoadLevel("level 1");
		}
		if (slide == 2 && GUI.Button(new Rect(100, 30, 440, 300), level3))
		{
			Application.LoadLevel("level 3");
		}
		if (slide == 3 && GUI.Button(new Rect(100, 30, 440, 300), level4))
		{
			Application.LoadLevel("level 4");
		}
		if (slide == 4 && GUI.Button(new Rect(100, 30, 440, 300), level5))
		{
			Application.LoadLevel("level 5");
		}
		if (slide == 5 && GUI.Button(new Rect(100, 30, 440, 300), level6))
		{
			Application.LoadLevel("level 6");
		}
		// Restores the saved matrix so later GUI drawing is unscaled.
		GUI.matrix = matrix;
	}
}
