/*
 * Unity component whose public method only hands the gift request to GlobeData_UI's UI controller.
 */
using UnityEngine;

public class GetNewPlayerGift : MonoBehaviour {
	
	public void getTheGift () {
        GlobeData_UI.GetInstance.UICtrl.getTheGift();
    }
}
