using UnityEngine;

public class ChangeColorTail : MonoBehaviour {
	public Texture2D[] changeColor;
	static int rand_index=0;
	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void StartChangColor(string color){
				switch(color){
				case "Yellow":
				gameObject.transform.renderer.material.mainTexture = changeColor[0] as Texture;
				break;
			case "Blue":
				gameObject.transform.renderer.material.mainTexture = changeColor[1] as Texture;
				break;
			case "Red":
				gameObject.transform.renderer.material.mainTexture = changeColor[2] as Texture;
				break;
			case "Green":
				gameObject.transform.renderer.material.mainTexture = changeColor[3] as Texture;
				break;
			case "Orange":
				gameObject.transform.renderer.material.mainTexture = changeColor[4] as Texture;
				break;
			case "Cyan":
				gameObject.transform.renderer.material.mainTexture = changeColor[5] as Texture;
				break;
		
		}
	}

	public void changeColorRand(){
		switch(rand_index){
		case 0:
			gameObject.transform.renderer.material.mainTexture = changeColor[0] as Texture;
			break;
		case 1:
			gameObject.transform.renderer.material.mainTexture = changeColor[1] as Texture;
			break;
		case 2:
			gameObject.transform.renderer.material.mainTexture = changeColor[2] as Texture;
			break;
		case 3:
			gameObject.transform.renderer.material.mainTexture = changeColor[3] as Texture;
			break;
		case 4:
			gameObject.transform.renderer.material.mainTexture = changeColor[4] as Texture;
			break;
		case 5:
			gameObject.transform.renderer.material.mainTexture = changeColor[5] as Texture;
			break;
		
		}
		rand_index++;
		rand_index = rand_index > 5 ? 0: rand_index;
	}
}
