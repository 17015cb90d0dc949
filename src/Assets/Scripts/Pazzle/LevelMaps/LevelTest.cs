/*
 * On wake, sets MaxLevel to myLevel and, for each level index below it, sets curLevel to that
 * index and calls addMyDatasInList(3, 100000).
 */
using UnityEngine;

public class LevelTest : MonoBehaviour {

	GlobeData_UI mGoDa = GlobeData_UI.GetInstance ;

	public int myLevel ;


	private void Awake()
	{

		mGoDa.setInt("MaxLevel" , myLevel);

		for(int i = 0 ; i < myLevel; i ++ ){
			CalScore.GetInstance.curLevel = i ;
			mGoDa.addMyDatasInList (3 , 100000 );
		}
	}
	private void Start()
	{
	}
}
