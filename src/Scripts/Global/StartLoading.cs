/*
 * Keeps one loader that lasts across scene loads: the first instance to start becomes the static
 * sl and is kept through loads, and any later copy destroys itself. Each load overload resets time
 * scale to 1, shows a loading animation instantiated once from loadingCat, starts an async level
 * load and forces a garbage collection. isLoading blocks further loads until stopAnimation clears
 * it.
 */
using UnityEngine;

public class StartLoading : MonoBehaviour {

	public static StartLoading sl;

	public GameObject loadingCat;
	private bool isLoading = false;
	private Loading ld;

	private GameObject cat;

	private static bool isExist = false;
	void Start() {
				if (isExist) {
						Destroy (gameObject);
						return;
				}

				isExist = true;
				sl = this;
				DontDestroyOnLoad (gameObject);

		}
	public void load(int level){

		if (isLoading)
						return;
		isLoading = true;

		AboutTimeParameter.changeTimeScale (1f);

		instantiateLoading ();

		if (ld != null) {
			cat.transform.position = getPos();
			ld.startAnimation();
		}

		Application.LoadLevelAsync(level);

		System.GC.Collect ();
	}

	public void load(string levelName){
		
		if (isLoading)
			return;
		isLoading = true;

		AboutTimeParameter.changeTimeScale (1f);

		instantiateLoading ();

		if (ld != null) {
			cat.transform.position = getPos();
			ld.startAnimation();
		}

		Application.LoadLevelAsync(levelName);

		System.GC.Collect ();
	}

	Vector3 getPos(){

		// The animation is placed at x 110 when the loaded level index is 2, and at x 0 otherwise.
		if(Application.loadedLevel ==2){
			return new Vector3(110f,-0.2f,0);
		}else
			return new Vector3(0,-0.2f,0);
	}

	public void stopAnimation(){
		instantiateLoading ();
		if(ld != null){
			ld.stopAnimation ();
		}
		isLoading = false;
	}

	void instantiateLoading()
	{
		if(ld ==null ){


			cat =(GameObject) Instantiate(loadingCat,getPos(),loadingCat.transform.rotation );
			cat.transform.parent = transform;

			ld = cat.GetComponentInChildren<Loading>();
		}

	}



}
