/*
 * Draws one 100x100 IMGUI "start" button centered on the screen, using the size read once in
 * Start, and loads scene "xiao3" when it is pressed.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour 
{

	float x;
	float y;

	float scale_x;
	float scale_y;

	string scene_name = "xiao3";

	void Start()
	{
		x = Screen.width;
		y = Screen.height;

		scale_x = 100;
		scale_y = 100;
	}

	void Update()
	{

	}

	void OnGUI()
	{
		if(GUI.Button(new Rect ((x - scale_x) * 0.5f, (y - scale_y) * 0.5f, scale_x, scale_y),"start"))
		{
			Application.LoadLevel(scene_name);
		}
	}
}
