/*
 * A debug screen with two IMGUI buttons that show and hide the LoopAnimation spinner.
 */
using UnityEngine;

public class TestLoopAnimation : MonoBehaviour
{
    /// <summary>
    /// This must be assigned in the Inspector; both buttons call it without a null check.
    /// </summary>
    [SerializeField]
    private LoopAnimation loading;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 150, 50), "Loop显示"))
        {
            Debug.Log("This is Loop测试");
            loading.ShowLoading();
        }

        if (GUI.Button(new Rect(100,150, 150, 50), "Loop隐藏"))
        {
            Debug.Log("This is Loop测试");
            loading.HideLoading();
        }
    }
}
