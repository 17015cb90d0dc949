/*
 * Builds a 0.8-second squash-and-stretch clip on the Animation component and loops it. The x scale
 * dips from 1+1/_X to 1 and back, while the y scale rises from 1-1/_X to 1+1/_Y and back. In Jump
 * state the clip also lifts local y by jumpHeight at mid-cycle. Start and OnEnable both rebuild
 * the clip under the name test.
 */
using UnityEngine;

public class eff_qipao : MonoBehaviour {
	public enum State{
		None=0,
		Jump=1,
	}
	public State state = State.None;
	float x;
	float y ;
	float posy;
	AnimationCurve curveX ;
	AnimationCurve curveY ;
	AnimationCurve curvePosY;
	
	public float _X=20 ;
	public float _Y= 90 ;
	float scale; 
	float add;
	public float jumpHeight=2;
	// Use this for initialization
	void Start () {
		
		x=1;
		y= 1;
		posy = transform.localPosition.y;
		// With the defaults, _X=20 gives scale 0.05 and _Y=90 gives add of about 0.011.
		scale = x / _X;
		add =y / _Y;
		CreatNewAnimation();
	}

	void OnEnable(){
		x=1;
		y= 1;
		// The base height is read only while no clip named test exists, so later enables ignore a
		// height left mid-jump.
		if(animation.GetClip("test") == null)
			posy = transform.localPosition.y;
		
		scale = x / _X;
		add =y / _Y;
		CreatNewAnimation();
	}
	public void CreatNewAnimation (){
		
		curveX = new AnimationCurve();
		curveY = new AnimationCurve();
		curveX.AddKey(0,x + scale);
		curveX.AddKey(0.4f,x);
		curveX.AddKey(0.8f, x + scale);
		curveY.AddKey(0,y - scale);
		curveY.AddKey(0.4f,y + add);
		curveY.AddKey(0.8f,y - scale);
		AnimationClip clip = new AnimationClip();
		clip.SetCurve("",typeof(Transform),"localScale.x",curveX);
		clip.SetCurve("",typeof(Transform),"localScale.y",curveY);
		if(state == State.Jump){
			curvePosY = new AnimationCurve();
			curvePosY.AddKey(0,posy);
			curvePosY.AddKey(0.4f,posy + jumpHeight);
			curvePosY.AddKey(0.8f, posy);
			clip.SetCurve("",typeof(Transform),"localPosition.y",curvePosY);
		}
		animation.AddClip(clip,"test");
		
		animation.wrapMode = WrapMode.Loop;
		animation.Play("test");
	}
}
