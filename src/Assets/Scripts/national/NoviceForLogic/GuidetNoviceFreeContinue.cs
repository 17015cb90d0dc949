/*
 * Runs a single guide step, shown only until the persisted key "freeContinue" exists. leadContinue
 * lays out the shared GuidetNovice widgets (label text 86, looping sprite animation, guide panel,
 * skip button) and hides the preview textures. close writes the key and hides them again. skip
 * only does this after leadContinue has actually run.
 */
using UnityEngine;

public class GuidetNoviceFreeContinue : MonoBehaviour 
{
	public static GuidetNoviceFreeContinue gnfc;

	bool isCheck;
	public PlayUISpritAnimation puisa; 
	public GuidetNovice gdn;
 
	string key_freec = "freeContinue";
	/// <summary>
	/// Captured when the component is created, so every call goes through the same global data
	/// instance.
	/// </summary>
	GlobeData_UI gdu = GlobeData_UI.GetInstance;

	void Start() 
	{
		gnfc = this;
	}

	public void leadContinue()
	{
		if(gdu.hasKey(key_freec))
		{
			return;
		}
		// Marks that the guide was shown, which is what lets skip act later.
		isCheck = true;

		gdn.label_guidet.text = CSVDataInfo.GetInstance.TextInfosLanguage[86];
		puisa.transform.localPosition = new Vector3(40f,-70f,0f);
		puisa.gameObject.SetActive(true);
		puisa.play(PlayUISpritAnimation.PlayMode.LOOP_ROTATE);

		gdn.g_guiadet.transform.parent = gdn.guidet_parent_top_c_b[0];
		gdn.g_guiadet.transform.localPosition = new Vector3(0f,-170f,0f);
		gdn.g_guiadet.SetActive(true);
		
		gdn.skipButton.SetActive(true);

		gdn.bg_2.SetActive(false);
		gdn.bg.SetActive(true);
		
		gdn.skipButton.transform.localPosition = new Vector3(-180f, -70f, 0f);
		gdn.label_guidet.SetDimensions(330,172);
		gdn.label_guidet.transform.localPosition = new Vector3(80f,0f,0f);

		// Only the first three tex_shows are hidden; tex_shows needs at least three entries.
		for(int i = 0;i < 3;i ++)
		{
			gdn.tex_shows[i].gameObject.SetActive(false);
		}
	}

	public void close()
	{
		if(gdu.hasKey(key_freec))
		{
			return;
		}

		// Any stored value marks completion, since all checks use hasKey, not the value.
		gdu.setInt(key_freec, 0);

		gdn.g_guiadet.SetActive(false);
		gdn.skipButton.SetActive(false);
		puisa.gameObject.SetActive(false);
	}

	public void skip()
	{
		if(!isCheck)
		{
			return;
		}
		close();
		gdu.setInt(key_freec, 0);
	}
}
