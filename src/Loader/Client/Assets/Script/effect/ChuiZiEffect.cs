using UnityEngine;

public class ChuiZiEffect : MonoBehaviour {

    /// <summary>
    /// 图片显示变化
    /// </summary>
    public GameObject hitObj;

    /// <summary>
    /// 小星星特效
    /// </summary>
    public ParticleSystem hitEff;

    /// <summary>
    /// 锤子特效
    /// </summary>
    public ParticleSystem starEff;
    
    /// <summary>
    /// 动画显示时间
    /// </summary>
    public float time;

    /// <summary>
    /// 设置主摄像机
    /// </summary>
    private GameObject mainCameraObj;
    private bool disappear = false;
    private float reduce = 0;
    private Color co;

    private float red,blue,green;
	// Use this for initialization
	void Start () 
    {
        //动画展示时长
        time = hitObj.animation["HitAnimation"].length;
        //设置摄影机
        mainCameraObj = Camera.main.gameObject;

        // Stores the starting RGB so every hit restores the same colour at full opacity.
        red = hitObj.renderer.material.color.r;
        blue = hitObj.renderer.material.color.b;
        green = hitObj.renderer.material.color.g;
	}
	
	// Update is called once per frame
	void Update () {

        //透明度渐渐消失
        if (disappear)
        {
            // Alpha drops by 1 per second, so the fade lasts about one second. It stops once alpha
            // falls below 0.
            if (co.a >= 0)
            {
                co.a -= 1f * Time.deltaTime;
                hitObj.renderer.material.color = co;
            }
            else
            {
                disappear = false;
            }
        }
	}

    #region 公共方法
    /// <summary>
    /// 锤子效果
    /// </summary>
    public void PlayHitAnimation()
    {
        // Color takes (r, g, b, a). Setting alpha back to 1 restarts the fade.
        co = new Color(red,green,blue,1f);
        hitObj.renderer.material.color = co;
        hitObj.animation.Play();
        // Particles and shake start only after the animation length read in Start, which
        // overwrites the public time value.
        Invoke("ShowHitEff",time);
        
    }
    
    /// <summary>
    /// 物体消失
    /// </summary>
    public void ShowHitEff()
    {
        hitEff.Emit(35);
        starEff.Emit(15);
        //震动效果
        CameraShake cameraShake = mainCameraObj.AddComponent<CameraShake>();
        cameraShake.setCameraShake(0.2f);

        disappear = true;
    }
    #endregion
}
