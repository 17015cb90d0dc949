/*
 * Swaps the main texture of this object's renderer among the six textures in changeColor. A colour
 * name picks the texture, or repeated calls step through indices 0 to 5 in turn. The step counter
 * is static, so every instance shares one cycle.
 */
using UnityEngine;

public class ChangeColorTail : MonoBehaviour {
	public Texture2D[] changeColor;
	/// <summary>
	/// Shared by all instances, so calls on two different objects receive consecutive textures.
	/// </summary>
	static int rand_index=0;
	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void StartChangColor(string color){
				// Names match case-sensitively, and any other name leaves the texture unchanged;
				// "Cyan" needs changeColor to hold at least six entries.
				switch(color){
				case "Yellow":
				gameObject.transform.renderer.material.mainTexture = changeColor[0];
				break;
			case "Blue":
				gameObject.transform.renderer.material.mainTexture = changeColor[1];
				break;
			case "Red":
				gameObject.transform.renderer.material.mainTexture = changeColor[2];
				break;
			case "Green":
				gameObject.transform.renderer.material.mainTexture = changeColor[3];
				break;
			case "Orange":
				gameObject.transform.renderer.material.mainTexture = changeColor[4];
				break;
			case "Cyan":
				gameObject.transform.renderer.material.mainTexture = changeColor[5];
				break;
		
		}
	}

	public void changeColorRand(){
		switch(rand_index){
		case 0:
			gameObject.transform.renderer.material.mainTexture = changeColor[0];
			break;
		case 1:
			gameObject.transform.renderer.material.mainTexture = changeColor[1];
			break;
		case 2:
			gameObject.transform.renderer.material.mainTexture = changeColor[2];
			break;
		case 3:
			gameObject.transform.renderer.material.mainTexture = changeColor[3];
			break;
		case 4:
			gameObject.transform.renderer.material.mainTexture = changeColor[4];
			break;
		case 5:
			gameObject.transform.renderer.material.mainTexture = changeColor[5];
			break;
		
		}
		// Wraps after 5: 5 becomes 6 and resets to 0, so the seventh call reuses changeColor[0].
		rand_index++;
		rand_index = rand_index > 5 ? 0: rand_index;
	}
}
