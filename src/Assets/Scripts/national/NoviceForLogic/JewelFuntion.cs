/*
 * Plays collect effects that fly from a point in the scene to this object's corner position on the
 * UI camera. A scene world point goes to screen space with camearScene and back to world space
 * with camera_. A sprite or angel prefab then follows a three-point curved iTween path to posSelf
 * and is destroyed after the flight. produce also counts the color tag in CalScore. getIn and
 * getOut slide this object in and out from the left.
 */
using UnityEngine;
using System.Collections;

public class JewelFuntion : MonoBehaviour 
{
	public Camera camera_;
	public Camera camearScene;
	public SpriteRenderer mySpriRend;
	public Sprite[] elementSprites;
	public SpriteRenderer spr_pre;
	public GameObject angel_pre;
	public GameObject eff_xi;

	[HideInInspector]
	public Vector3 posSelf;

	CalScore calS = CalScore.GetInstance;

	SelfAnchor sa;

	void Start()
	{
		// getPos needs the SelfAnchor, and it adds one itself if called before Start.
		sa = gameObject.AddComponent<SelfAnchor>();

		getPos();
	}

	public void getPos()
	{
		if(sa == null)
		{
			sa = gameObject.AddComponent<SelfAnchor>();
		}
		// posSelf is the left-top anchor of camera_ nudged inward; every flight ends near it.
		posSelf = sa.getAnchor(SelfAnchor.Fashion.LEFT_TOP, camera_) + new Vector3(0.07f, -0.13f, 0f);
		transform.position = posSelf;
	}

	public void produceAngel(Vector3 target,float t)
	{
		Vector3 posTarget = camera_.ScreenToWorldPoint(camearScene.WorldToScreenPoint(target));
		
		// The spawn z is posSelf.z − 0.5, so the flying object sits in front of this object's
		// depth.
		GameObject angel = (GameObject)Instantiate(angel_pre,new Vector3(posTarget.x + 0.1f,posTarget.y,posSelf.z - 0.5f),angel_pre.transform.rotation);
		
		angel.transform.parent = transform;
		
		iTween.MoveTo(angel,
		              iTween.Hash("path",getPathThree(new Vector3(posTarget.x, posTarget.y, (posSelf.z - 0.5f)),
		                                              posSelf - new Vector3(0.2f,0f, 0f), 0.2f,0.3f),"easeType",iTween.EaseType.linear,"time",t,"delay",0.2f));
		
		// Lifetime covers the 0.2 s path delay plus the flight time t.
		Destroy(angel,t + 0.5f);
	}

	public void produce(Vector3 target,string tag_,float t)
	{
		// An unrecognized tag leaves index at −1, so nothing is counted or spawned.
		int index = -1;
		switch(tag_)
		{
		case "Red":
			index = 0;
			calS.HashAdd(calS.taskHashNew,calS.key_red);
			break;
		case "Orange":
			index = 1;
			calS.HashAdd(calS.taskHashNew,calS.key_orange);
			break;
		case "Yellow":
			index = 2;
			calS.HashAdd(calS.taskHashNew,calS.key_yellow);
			break;
		case "Green":
			index = 3;
			calS.HashAdd(calS.taskHashNew,calS.key_green);
			break;
		case "Cyan":
			index = 4;
			calS.HashAdd(calS.taskHashNew,calS.key_cyan);
			break;
		case "Blue":
			index = 5;
			calS.HashAdd(calS.taskHashNew,calS.key_blue);
			break;
		}

		if(index != -1)
		{
			Vector3 posTarget = camera_.ScreenToWorldPoint(camearScene.WorldToScreenPoint(target));
			
			SpriteRenderer spr_pre_1 = (SpriteRenderer)Instantiate(spr_pre,new Vector3(posTarget.x,posTarget.y,posSelf.z - 0.5f),spr_pre.transform.rotation);
			// elementSprites order must match the tag order above: Red 0 through Blue 5.
			spr_pre_1.sprite = elementSprites[index];
			
			iTween.MoveTo(spr_pre_1.gameObject,
			              iTween.Hash("path",getPathThree(new Vector3(posTarget.x, posTarget.y, (posSelf.z - 0.5f)),
			                                              posSelf + new Vector3(0.05f,0f, -1f), 0.4f,0.3f),
			              "easeType",iTween.EaseType.linear,"time",t));
			
			iTween.ColorTo(spr_pre_1.gameObject,iTween.Hash("color",new Color(1f,1f,1f,0f),"time",t));
			
			iTween.ScaleTo(spr_pre_1.gameObject,Vector3.one * 0.08f,t * 1.2f);
			
			// Lifetime equals t while the scale tween runs t*1.2, so the object is destroyed
			// before the scale reaches 0.08.
			Destroy(spr_pre_1.gameObject,t);
		}
	}

	public IEnumerator getIn()
	{
		transform.position = posSelf;
		// MoveFrom starts the object 0.4 left of posSelf and slides it back; the effect and sprite
		// turn on one frame later.
		iTween.MoveFrom(gameObject,posSelf + new Vector3(-0.4f,0f,0f), 0.5f);
		yield return null;
		eff_xi.SetActive(true);
		mySpriRend.enabled = true;
	}

	public IEnumerator getOut()
	{
		transform.position = posSelf;
		iTween.MoveTo(gameObject,posSelf + new Vector3(-0.4f,0f,0f), 0.5f);
		// Waits for the 0.5 s slide out before hiding the effect and sprite.
		yield return new WaitForSeconds(0.5f);
		
		eff_xi.SetActive(false);
		mySpriRend.enabled = false;
	}

	/// <summary>
	/// Builds start, control and end points. The control point is the start plus w_p·distance along
	/// the travel direction, plus h_p·distance along the axis Vector3.one orthonormalized against
	/// it. Example: (0,0,0) to (1,0,0) with 0.4 and 0.3 gives a middle point of about
	/// (0.4,0.212,0.212).
	/// </summary>
	public Vector3[] getPathThree(Vector3 pos_start,Vector3 pos_end,float w_p,float h_p)
	{
		Vector3[] path = new Vector3[3];
		
		Vector3 up = Vector3.Normalize(pos_end - pos_start);
		Vector3 left = Vector3.one;
		
		Vector3.OrthoNormalize(ref up, ref left);
		
		float halfWidth = Vector3.Distance(pos_end, pos_start) * w_p;
		float halfHeight = Vector3.Distance(pos_end, pos_start) * h_p;
		
		up *=  halfWidth;
		left *= halfHeight;
		
		path[0] = pos_start;
		path[1] = pos_start + left + up;
		path[2] = pos_end;
		
		return path;
	}

}
