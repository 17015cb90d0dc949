/*
 * On a left mouse press, casts a ray from camera_ through the cursor and passes the click to any
 * PlayMovePathAnimation on the hit object; playAnimation loads AnimationScene.
 */
using UnityEngine;

public class RayCheck : MonoBehaviour {

	public Camera camera_;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = camera_.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			
			//判断射线与物体是否碰撞  
			if (Physics.Raycast(ray, out hit)) {

				// Only the hit transform itself is searched, not its parents.
				PlayMovePathAnimation pathAnimation = hit.transform.GetComponent<PlayMovePathAnimation>();
				
				if (pathAnimation != null) {
					pathAnimation.OnClickThis();
				}
			}
		}
	}

	public void playAnimation(){
		StartLoading.sl.load ("AnimationScene");
	}
}
