using UnityEngine;

public class VersionControl : MonoBehaviour {
	//this script is for show version !
	public UILabel label;
	void Start () 
	{
		// The label is optional; without one nothing is shown.
		if(label!=null)
		{
			label.text = "v "+ConnectServer.version;
		}
	}
}
