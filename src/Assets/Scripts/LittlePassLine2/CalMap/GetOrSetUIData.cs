/*
 * Registers each level-map object's BoxCollider and collider size in GlobeData_UI dictionaries
 * under the integer parsed from the object's name, and setTheMapInfo makes that integer the
 * current map.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetOrSetUIData : MonoBehaviour {

	CalScore mCaSc = CalScore.GetInstance ;
	GlobeData_UI mGData = GlobeData_UI.GetInstance ;

	int index ;


	BoxCollider myCollider;

	private void Awake()
	{
		index = int.Parse(this.name);
		myCollider = transform.GetComponent<BoxCollider>();

		mGData.addLevelTransInList(this.transform.name , this.transform);

		// Removing first lets a reloaded object with the same name replace the entry, since Add
		// alone throws on a duplicate key.
		if(mGData.myMapButton.ContainsKey(index)){
			mGData.myMapButton.Remove(index);
			mGData.myMapColliderBounds.Remove(index);
			
			mGData.myMapButton.Add( index , myCollider);
			mGData.myMapColliderBounds.Add( index , myCollider.size );
		}else {
			mGData.myMapButton.Add( index , myCollider);
			mGData.myMapColliderBounds.Add( index , myCollider.size );
		}


		
	}

	public void setTheMapInfo(){

		mGData.CurrentMap = int.Parse( this.name) ;
	}
}
