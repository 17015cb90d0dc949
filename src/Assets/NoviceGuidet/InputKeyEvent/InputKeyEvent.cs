using UnityEngine;

/// <summary>
/// Debug hotkeys. V always saves under capTName, so repeated captures overwrite one file unless the
/// name is changed.
/// </summary>
public class InputKeyEvent : MonoBehaviour
{
	public string capTName = "1.png";
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown("c"))
		{
			PlayerPrefs.DeleteAll();
		}
		if(Input.GetKeyDown("v"))
		{
			Application.CaptureScreenshot(Application.dataPath + "/CaptureScreenshot/" + capTName);
		}

		if(Input.GetKeyDown("p"))
		{
			Debug.Break();
		}

		if(Input.GetKeyDown("l"))
		{
			GlobeData_UI.GetInstance.deleteKey("guidetN");
		}

	}
}
