/*
 * Lays four UITexture panels (up, down, left, right) around a rectangular gap and then shows this
 * object. startcreatBackPlane takes the layout from fixed presets chosen by a step index.
 * showBlack takes positions and sizes from the caller, and setMiss hides the panels again. The two
 * private arrays hold the chosen layout between choosing it and applying it. ParameterLeadPlayer
 * is a separate plain holder of a text and two lists of Vector2 arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParameterLeadPlayer
{
	/// <summary>
	/// Fields start as an empty string and empty lists, so a fresh instance never holds null.
	/// </summary>
	public string text = string.Empty;
	public List<Vector2[]> oK_list = new List<Vector2[]>();
	public List<Vector2[]> light_list = new List<Vector2[]>();
}
public class GuidetNoviceBlack : MonoBehaviour 
{
	/// <summary>
	/// 0 : up_bg;
	/// 1 : down_bg;
	/// 2 : left_bg;
	/// 3 : right_bg;
	/// </summary>
	public UITexture[] uiTexs;

	/// <summary>
	/// Scratch layout whose slots follow uiTexs order. A step index that matches no preset leaves
	/// the previous call's values, or all zeros on the first call, so every panel gets zero size.
	/// </summary>
	Vector3[] uiTex_pos = new Vector3[4];
	Vector2[] uiTex_scale = new Vector2[4];



	public void startcreatBackPlane(int index)
	{
		// Indices are grouped by shared layout. Up and down panels are 1500x1000 and sit above and
		// below the gap; left and right are thin strips that bound it sideways. Index 3 and
		// indices above 10 other than 15 match no branch.
		if (index == 0 || index == 6 || index == 7 || index == 8 || index == 10) 
		{
			uiTex_pos[0] = new Vector3(0f, 500f, 0f);uiTex_scale[0] = new Vector2(1500f, 1000f);
			uiTex_pos[1] = new Vector3(0f, -580f, 0f);uiTex_scale[1] = new Vector2(1500f, 1000f);
			
			uiTex_pos[2] = new Vector3(-605f, -40f, 0f);uiTex_scale[2] = new Vector2(1000f, 80f);
			uiTex_pos[3] = new Vector3(465f, -40f, 0f);uiTex_scale[3] = new Vector2(1000f, 80f);
		}
		else if (index == 1 || index == 2 || index == 5)
		{
			uiTex_pos[0] = new Vector3(0f, 500f, 0f);uiTex_scale[0] = new Vector2(1500f, 1000f);
			uiTex_pos[1] = new Vector3(0f, -600f, 0f);uiTex_scale[1] = new Vector2(1500f, 1000f);

			uiTex_pos[2] = new Vector3(-400f, -50f, 0f);uiTex_scale[2] = new Vector2(800f, 100f);
			uiTex_pos[3] = new Vector3(400f, -50f, 0f);uiTex_scale[3] = new Vector2(800f, 100f);
		}
		else if (index == 4)
		{
			uiTex_pos[0] = new Vector3(0f, 500f, 0f);uiTex_scale[0] = new Vector2(1500f, 1000f);
			uiTex_pos[1] = new Vector3(0f, -588f, 0f);uiTex_scale[1] = new Vector2(1500f, 1000f);
			
			uiTex_pos[2] = new Vector3(-203f, -38f, 0f);uiTex_scale[2] = new Vector2(800f, 100f);
			uiTex_pos[3] = new Vector3(726f, -38f, 0f);uiTex_scale[3] = new Vector2(800f, 100f);
		}
		else if (index == 9)
		{
			uiTex_pos[0] = new Vector3(0f, 500f, 0f);uiTex_scale[0] = new Vector2(1500f, 1000f);
			uiTex_pos[1] = new Vector3(0f, -650f, 0f);uiTex_scale[1] = new Vector2(1500f, 1000f);

			uiTex_pos[2] = new Vector3(-660f, -60f, 0f);uiTex_scale[2] = new Vector2(800f, 120f);
			uiTex_pos[3] = new Vector3(295f, -60f, 0f);uiTex_scale[3] = new Vector2(800f, 180f);
		}
		else if (index == 15)
		{
			uiTex_pos[0] = new Vector3(0f, -330f, 0f); uiTex_scale[0] = new Vector2(1500f, 1000f);
			uiTex_pos[1] = new Vector3(0f, -1460f, 0f); uiTex_scale[1] = new Vector2(1500f, 1000f);

			uiTex_pos[2] = new Vector3(-487f, -895f, 0f); uiTex_scale[2] = new Vector2(800f, 130f);
			uiTex_pos[3] = new Vector3(416f, -895f, 0f); uiTex_scale[3] = new Vector2(800f, 130f);
		}

		// Assumes uiTexs holds at least four textures.
		for(int i = 0;i < 4;i ++)
		{
			uiTexs[i].transform.localPosition = uiTex_pos[i];
			// SetDimensions takes ints, so fractional sizes would be truncated toward zero.
			uiTexs[i].SetDimensions((int)uiTex_scale[i].x, (int)uiTex_scale[i].y);
		}
		gameObject.SetActive(true);
	}

	public void setMiss()
	{
		gameObject.SetActive(false);
	}

	public void showBlack(Vector3[] pos,Vector2[] scales)
	{
		// Rejects short input and leaves the panels unchanged and hidden state as it was.
		if (pos.Length < 4 || scales.Length < 4) 
		{
			Debug.Log ("sho black is error ---------- !");
			return;
		}

		// With four-entry arrays, panel i gets pos[i] and scales[i], in the same up, down, left,
		// right order.
		for(int i = 0;i < pos.Length;i ++)
		{
			uiTexs[i].transform.localPosition = pos[i];
			uiTexs[i].SetDimensions((int)scales[i].x,(int)scales[i].y);
		}
		gameObject.SetActive(true);
	}
}
