/*
 * Keeps reusable board objects for a grid level: element tiles, obstacles, walls, background
 * squares, boy/girl markers, entry and exit logos, and effect overlays. Clones are made from the
 * prefab fields only when nothing free is available. Elements, obstacles and effect overlays live
 * in free lists. A set method takes the first free entry or instantiates one, and inIt, inIt_Obs
 * or push_Eff_State hide the object and append it back. Background, lead, wall, boy/girl and logo
 * clones sit in lists that only grow, with a counter marking how many are in use. inIt_B_G_J_T_W_F
 * and inIt_LeadObs hide those clones and zero the counters for the next layout. Elements,
 * obstacles and walls read their materials from resourcesMats, which loadResources fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManger : MonoBehaviour
{
    public Material[] bgMaterials;
    public CalSelf plane_Pre;
    public GameObject obs_Pre;
    public GameObject bgG;
    public GameObject bgLG;
    public GameObject enter_logo_Pre;
    public GameObject out_logo_Pre;
    public GameObject boy_girl_out_Pre;
    public GameObject eff_changeSelf;
    public GameObject zhaDan_Pre;

    public GameObject findPath1;
    public GameObject findPath2;
    public GameObject eff_hv_state;
    public GameObject eff_exp_state;
    public FlyToTarget flyToTarget;
    public FlyToTarget flyToElement;
    public FlyToTarget flyToPos_jewel;

    /// <summary>
    /// Offset added to an element's position when placing an effect overlay, so the overlay sits
    /// one unit along -z from the element.
    /// </summary>
    private Vector3 state_pos = new Vector3(0, 0, -1);

    /// <summary>
    /// Free list of hidden elements: setElements takes from the front and inIt appends at the end.
    /// </summary>
    private List<CalSelf> element_list = new List<CalSelf>(); //元素

    /// <summary>
    /// Free list of hidden obstacles for setObs, refilled by inIt_Obs.
    /// </summary>
    private List<GameObject> obs_List = new List<GameObject>();  //障碍物

    /// <summary>
    /// This list and the other counter-indexed lists below never shrink. Entries below the matching
    /// counter are in use for the current layout, and entries at or above it are hidden and get
    /// reused by the next set call.
    /// </summary>
    private List<GameObject> wall_list = new List<GameObject>();  //关卡四周墙壁

    private List<GameObject> out_list = new List<GameObject>();   //出口

    private List<GameObject> enter_list = new List<GameObject>();   //入口

    [HideInInspector]
    public List<GameObject> boy_girl_Low = new List<GameObject>(8); //boyOut girlOut

    [HideInInspector]
    public List<Vector2> boy_low_indexs = new List<Vector2>();

    private List<GameObject> bg_small_list = new List<GameObject>();  //背景

    private List<GameObject> bg_lead_list = new List<GameObject>();  //背景

    /// <summary>
    /// Free lists of hidden overlays for ReMoveElementH/V elements (hv) and ExplodeElement elements
    /// (exp), refilled by push_Eff_State.
    /// </summary>
    private List<GameObject> eff_hvState_list = new List<GameObject>();  //特效

    private List<GameObject> eff_expState_list = new List<GameObject>();  //特效

    /// <summary>
    /// Makes loadResources do its loading only once per PoolManger instance.
    /// </summary>
    private bool isLoaded = false;

    public Material[] resourcesMats;

	public Material[] selectMats;

	private int count_bg = 0;
	
	private int count_lp = 0;

    /// <summary>
    /// Map index of the element being built by setElements. setMaterial copies it onto the element,
    /// so it must be set before setMaterial runs.
    /// </summary>
    private int index_map = 0;

    private int count_udlr = 0;

    private int count_boy_girl = 0;

    private int count_enter_logo = 0;

    private int count_out_logo = 0;

    private SpecialDataInfo spdi = SpecialDataInfo.GetInstance;

    private CalScore calS = CalScore.GetInstance;

    private CalData calD = CalData.GetInstance;

    private LoadMaterilsIndex lmi = LoadMaterilsIndex.GetInstance;

    /// <summary>
    /// Number of slots in resourcesMats; every lmi index passed to setMaterial, setObs or setWall
    /// must be below this.
    /// </summary>
    private int matCount = 32;

    private int selectCount = 8;


    /// <summary>
    /// Loads materials by folder plus index, e.g. i = 5 loads "Materials_element/element/5". A
    /// missing asset, or one that is not a Material, leaves a null slot. Calls after the first one
    /// return at once.
    /// </summary>
    public void loadResources()
    {
        if (isLoaded)
            return;

        isLoaded = true;

        // Replaces any materials assigned in the Inspector.
        resourcesMats = new Material[matCount];
        string elementFolder = "Materials_element/element/";

        string path = string.Empty;

        for (int i = 0; i < matCount; i++)
        {
            path = elementFolder + i;
            resourcesMats[i] = Resources.Load(path) as Material;
        }

		string selectFolder = "Materials_element/element_select/";
		
		selectMats = new Material[selectCount];
		
		for (int i = 0; i < selectCount; i++) {
			path = selectFolder + i;
            selectMats[i] =  Resources.Load(path) as Material;
			
		}

        // Frees assets that nothing references any more; the materials just loaded stay, because
        // these arrays hold them.
        Resources.UnloadUnusedAssets();

    }

    /// <summary>
    /// 例始化EelSelf
    /// </summary>
    /// <param name="self"></param>
    public void inIt(CalSelf self)
    {
        // Returns an element to the free list: setInit hides and parks it, its own inIt is called,
        // and any effect overlay is detached into its pool. The hv overlay is checked first, and
        // the exp overlay only when there is no hv one.
        if (self == null)
            return;

        self = setInit(self);

        self.inIt();

        // The overlay is reparented to the pool before the possible Destroy below, so destroying
        // the element does not take the overlay with it. Clearing the reference keeps the next
        // user of this element from seeing it.
        if (self.eff_hv_state != null)
        {
            self.eff_hv_state.transform.parent = transform;

            push_Eff_State(self.eff_hv_state, 0);

            self.eff_hv_state = null;

        }
        else if (self.eff_exp_state != null)
        {
            self.eff_exp_state.transform.parent = transform;

            push_Eff_State(self.eff_exp_state, 1);

            self.eff_exp_state = null;
        }

        // An element with more than one child, or with a boom or change effect object, is
        // destroyed instead of pooled. The free list therefore only holds elements with at most
        // one child and neither effect object.
        if (self.transform.childCount > 1
            || self.eff_boomG != null
            || self.eff_changeG != null)
        {

            Destroy(self.gameObject);

            return;

        }

        // A reused element carries no effect until setMaterial assigns one.
        self.effect = Effect.Defualt;

        element_list.Add(self);

    }

    /// <summary>
    /// 例始化障碍物
    /// </summary>
    /// <param name="g"></param>
    public void inIt_Obs(GameObject g)
    {

        // Parks and hides the obstacle and appends it to the free list that setObs takes from; g
        // must not be null, as setInit dereferences it.
        g = setInit(g);

        obs_List.Add(g);

    }

    /// <summary>
    /// 初始化边框，出口，入口
    /// </summary>
    public void inIt_B_G_J_T_W_F()
    {

        // Clears the counter-indexed lists for a new layout. Only entries below each counter are
        // hidden, which is enough because entries at or above a counter are already inactive. Lead
        // backgrounds are reset separately by inIt_LeadObs.
        boy_low_indexs.Clear();

        for (int i = 0; i < count_boy_girl; i++)
        {
            boy_girl_Low[i].SetActive(false);
        }

        for (int i = 0; i < count_bg; i++)
        {
            bg_small_list[i].SetActive(false);
        }

        for (int i = 0; i < count_enter_logo; i++)
        {
            enter_list[i].SetActive(false);
        }

        for (int i = 0; i < count_out_logo; i++)
        {
            out_list[i].SetActive(false);
        }

        for (int i = 0; i < count_udlr; i++)
        {
            wall_list[i].SetActive(false);
        }

       

        // Zeroing the counters makes the next set calls overwrite the lists from index 0.
        count_boy_girl = 0;
        count_bg = 0;
        count_enter_logo = 0;
        count_out_logo = 0; 
        count_udlr = 0;

    }

    public void inIt_bg_enter_out() {

        // topY is the y of elementPos[0, N - 1] plus 0.5; e.g. with that y at 4.0, anything above
        // 4.5 is hidden. Counters are not lowered, so hidden entries still count as used until
        // inIt_B_G_J_T_W_F runs. Boy/girl and lead clones are left alone.
        float topY = calS.calControl.elementPos[0, calS.calControl.N - 1].y + 0.5f;

        for (int i = 0; i < count_bg; i++)
        {
            if (bg_small_list[i].transform.position.y > topY)
            {
                bg_small_list[i].SetActive(false);
            }

        }

        for (int i = 0; i < count_udlr; i++)
        {
            if (wall_list[i].transform.position.y > topY)
            {
                wall_list[i].SetActive(false);
            }

        }

        for (int i = 0; i < count_enter_logo; i++)
        {
            if (enter_list[i].transform.position.y > topY)
            {
                enter_list[i].SetActive(false);
            }
        }

        for (int i = 0; i < count_out_logo; i++)
        {
            if (out_list[i].transform.position.y > topY)
            {
                out_list[i].SetActive(false);
            }

        }
    }

    /// <summary>
    /// 初始化坐标，归零
    /// </summary>
    /// <param name="self"></param>
    /// <returns></returns>
    CalSelf setInit(CalSelf self)
    {
        // Parks an element: removes any iTween component, renames it "pool", moves it to (0, 30,
        // 0) with no rotation and unit scale under the pool, and hides it. Removing iTween keeps a
        // tween from an earlier use from carrying over.
        iTween iT = self.GetComponent<iTween>();

        if (null != iT)
        {

            Destroy(iT);
        }

        self.name = "pool";

        self.transform.position = new Vector3(0f, 30f, 0f);
        self.transform.eulerAngles = Vector3.zero;
        self.transform.localScale = Vector3.one;
        self.transform.parent = transform;
        self.gameObject.SetActive(false);

        return self;

    }


    /// <summary>
    /// Same parking steps as the CalSelf overload, for plain GameObjects such as obstacles.
    /// </summary>
    GameObject setInit(GameObject g)
    {
        

        iTween iT = g.GetComponent<iTween>();

        if (null != iT)
        {

            Destroy(iT);
        }

        g.name = "pool";

        g.transform.position = new Vector3(0f, 30f, 0f);
        g.transform.eulerAngles = Vector3.zero;
        g.transform.localScale = Vector3.one;
        g.transform.parent = transform;

        g.SetActive(false);

        return g;

    }

    /// <summary>
    /// 绘制背景
    /// </summary>
    /// <param name="pos"></param>
    public void setBGTexture(Vector3 pos, int i, int j)
    {

        // Places the next background square in a checkerboard: an even i + j uses bgMaterials[0]
        // and an odd one uses bgMaterials[1]. E.g. i = 2, j = 3 gives 5, so bgMaterials[1]. A
        // negative odd sum gives remainder -1 in C#, which also goes to bgMaterials[1]. A null
        // bgMaterials returns early without using a slot.
        if (null == bgMaterials) return;

        if (bg_small_list.Count <= count_bg)
        {
            GameObject bg_small_Clone = Instantiate(bgG) as GameObject;

            bg_small_Clone.SetActive(false);

            bg_small_Clone.transform.parent = transform;

            // Scale is set only when a clone is created, from the cell intervals at that moment;
            // reused squares keep it.
            bg_small_Clone.transform.localScale = new Vector3(calS.calControl.interval_x, calS.calControl.interval_y, 1);

            bg_small_list.Add(bg_small_Clone);
        }

        if ((i + j) % 2 == 0)
        {
            bg_small_list[count_bg].renderer.material = bgMaterials[0];
        }
        else
        {
            bg_small_list[count_bg].renderer.material = bgMaterials[1];
        }

        bg_small_list[count_bg].transform.position = pos;
		bg_small_list[count_bg].SetActive(true);
		
		// Advances to the next slot; inIt_B_G_J_T_W_F resets the counter.
		count_bg++;

    }
	
	/// <summary>
    /// 绘制LEAD 背景
    /// </summary>
    /// <param name="pos"></param>
	public void setLeadObs(Vector3 pos) {
		
		
		// Same counter-indexed scheme as setBGTexture, using count_lp; no material is chosen here,
		// so clones keep the bgLG prefab's look.
		if (bg_lead_list.Count <= count_lp)
        {
            GameObject bg_ = Instantiate(bgLG) as GameObject;

            bg_.SetActive(false);

            bg_.transform.parent = transform;

            bg_.transform.localScale = new Vector3(calS.calControl.interval_x, calS.calControl.interval_y, 1);

            bg_lead_list.Add(bg_);
        }

        bg_lead_list[count_lp].transform.position = pos;
		
		bg_lead_list[count_lp].SetActive(true);
		
		count_lp++;
		
	}
	
	/// <summary>
	/// Hides every active lead clone in the whole list, not only those below count_lp, then zeroes
	/// the counter.
	/// </summary>
	public void inIt_LeadObs() {
		
		for (int i = 0; i < bg_lead_list.Count; i++) {
			if (!bg_lead_list[i].activeSelf)
				continue;
            bg_lead_list[i].SetActive(false);
		}
		
		count_lp = 0;
		
	}

    /// <summary>
    /// 放回队列
    /// </summary>
    /// <param name="g"></param>
    /// <param name="type"></param>
    void push_Eff_State(GameObject g, int type)
    {
        // Type 0 returns the overlay to the hv list and type 1 to the exp list; any other type
        // only hides it and puts it in no list.
        g.SetActive(false);

        if (type == 0)
        {
            eff_hvState_list.Add(g);
            
        }
        else if (type == 1)
        {
            eff_expState_list.Add(g);
        }
    }

    /// <summary>
    /// 绘制元素
    /// </summary>
    /// <param name="index"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public CalSelf setElements(int index, Vector3 pos)
    {
        // Takes the first free element, or instantiates plane_Pre under the pool, then positions
        // it.
        CalSelf clone;

        if (element_list.Count <= 0)
        {
            clone = Instantiate(plane_Pre) as CalSelf;
            clone.transform.parent = transform;
        }
        else
        {
            clone = element_list[0];

            element_list.RemoveAt(0);
        }

        clone.transform.position = pos;

        // Random remover/explode and password-door indices are first turned into concrete indices
        // by calD. The colour comes from calControl.setRandElement(calD.i, calD.j). The result is
        // then matched below like any other index.
        if (index == spdi.rand_H_index || index == spdi.rand_V_index || index == spdi.rand_Exp_index)
        {
            int color = calS.calControl.setRandElement(calD.i, calD.j);


            index = calD.setRandomHVExp(index, color);
        }
        else if (index == spdi.passWordDoor_index)
        {
            int color = calS.calControl.setRandElement(calD.i, calD.j);

            index = calD.setRandomPassWordDoor(color);
        }

        // Stored before any setMaterial call. setMaterial copies index_map onto the element, while
        // its own index argument is the lmi material slot. So index_element ends up holding the
        // material slot and index_map the map index.
        index_map = index;

        // Each branch picks the tag, Effect and material slot for one map index. An index that
        // matches no branch leaves the clone's current material and tag in place.
        if (index == spdi.empty_index)
        {
            clone = setMaterial(clone, "Null", Effect.Defualt, lmi.empty_index);
        }
        else if (index == spdi.red_index)
        {
            clone = setMaterial(clone, "Red", Effect.Defualt, lmi.red_index);

        }
        else if (index == spdi.orange_index)
        {
            clone = setMaterial(clone, "Orange", Effect.Defualt, lmi.orange_index);


        }
        else if (index == spdi.yellow_index)
        {
            clone = setMaterial(clone, "Yellow", Effect.Defualt, lmi.yellow_index);


        }
        else if (index == spdi.green_index)
        {
            clone = setMaterial(clone, "Green", Effect.Defualt, lmi.green_index);

        }
        else if (index == spdi.cyan_indx)
        {
            clone = setMaterial(clone, "Cyan", Effect.Defualt, lmi.cyan_indx);

        }
        else if (index == spdi.blue_index)
        {
            clone = setMaterial(clone, "Blue", Effect.Defualt, lmi.blue_index);

        }
        else if (index == spdi.red_H_index)
        {
            clone = setMaterial(clone, "Red", Effect.ReMoveElementH, lmi.red_index);

        }
        else if (index == spdi.red_V_index)
        {
            clone = setMaterial(clone, "Red", Effect.ReMoveElementV, lmi.red_index);

        }
        else if (index == spdi.red_Exp_index)
        {
            clone = setMaterial(clone, "Red", Effect.ExplodeElement, lmi.red_index);

        }
        else if (index == spdi.orange_H_index)
        {

            clone = setMaterial(clone, "Orange", Effect.ReMoveElementH, lmi.orange_index);

        }
        else if (index == spdi.orange_V_index)
        {
            clone = setMaterial(clone, "Orange", Effect.ReMoveElementV, lmi.orange_index);


        }
        else if (index == spdi.orange_Exp_index)
        {
            clone = setMaterial(clone, "Orange", Effect.ExplodeElement, lmi.orange_index);

        }
        else if (index == spdi.yellow_H_index)
        {
            clone = setMaterial(clone, "Yellow", Effect.ReMoveElementH, lmi.yellow_index);


        }
        else if (index == spdi.yellow_V_index)
        {
            clone = setMaterial(clone, "Yellow", Effect.ReMoveElementV, lmi.yellow_index);

        }
        else if (index == spdi.yellow_Exp_index)
        {
            clone = setMaterial(clone, "Yellow", Effect.ExplodeElement, lmi.yellow_index);


        }
        else if (index == spdi.green_H_index)
        {
            clone = setMaterial(clone, "Green", Effect.ReMoveElementH, lmi.green_index);



        }
        else if (index == spdi.green_V_index)
        {
            clone = setMaterial(clone, "Green", Effect.ReMoveElementV, lmi.green_index);

        }
        else if (index == spdi.green_Exp_index)
        {
            clone = setMaterial(clone, "Green", Effect.ExplodeElement, lmi.green_index);

        }
        else if (index == spdi.cyan_H_index)
        {
            clone = setMaterial(clone, "Cyan", Effect.ReMoveElementH, lmi.cyan_indx);



        }
        else if (index == spdi.cyan_V_index)
        {
            clone = setMaterial(clone, "Cyan", Effect.ReMoveElementV, lmi.cyan_indx);


        }
        else if (index == spdi.cyan_Exp_index)
        {
            clone = setMaterial(clone, "Cyan", Effect.ExplodeElement, lmi.cyan_indx);


        }
        else if (index == spdi.blue_H_index)
        {
            clone = setMaterial(clone, "Blue", Effect.ReMoveElementH, lmi.blue_index);

        }
        else if (index == spdi.blue_V_index)
        {
            clone = setMaterial(clone, "Blue", Effect.ReMoveElementV, lmi.blue_index);

        }
        else if (index == spdi.blue_Exp_index)
        {
            clone = setMaterial(clone, "Blue", Effect.ExplodeElement, lmi.blue_index);

        }
        else if (index == spdi.jewel_index)
        {

            // The jewel tag comes from spdi.jewel rather than a literal.
            clone = setMaterial(clone, spdi.jewel, Effect.RemoveOnekindElement, lmi.jewel_index);

        }
        else if (index == spdi.wood_index_1)
        {

            // The three crate levels share the WoodenCrated tag and differ in Effect
            // (WoodenCrated1 to 3) and material; each is named calS.key_muxiangzi.
            clone = setMaterial(clone, "WoodenCrated", Effect.WoodenCrated1, lmi.wood_index_1);

            clone.name = calS.key_muxiangzi;

        }
        else if (index == spdi.wood_index_2)
        {

            clone = setMaterial(clone, "WoodenCrated", Effect.WoodenCrated2, lmi.wood_index_2);

            clone.name = calS.key_muxiangzi;

        }
        else if (index == spdi.wood_index_3)
        {

            clone = setMaterial(clone, "WoodenCrated", Effect.WoodenCrated3, lmi.wood_index_3);

            clone.name = calS.key_muxiangzi;

        }

        else if (index == spdi.earth_index)
        {

            // Earth reuses the WoodenCrated tag and the WoodenCrated1 effect, but has its own
            // material and is named calS.key_earth.
            clone = setMaterial(clone, "WoodenCrated", Effect.WoodenCrated1, lmi.earth_index);

            clone.name = calS.key_earth;

        }

        else if (index == spdi.boy_index || index == spdi.girl_index)
        {

            // Boy and girl indices both get the boy material and the "Boy" tag.
            clone = setMaterial(clone, "Boy", Effect.Defualt, lmi.boy_index);



        }


        else if (index == spdi.bingDong_index)
        {
            clone = setMaterial(clone, "WoodenCrated", Effect.Viruses, lmi.bingDong_index);
        }

        else if (index == spdi.passWordDoorBody_index)
        {

            clone = setMaterial(clone, "WoodenCrated", Effect.PassWordDoorBody, lmi.passWordDoorBody_index);

        }



        else if (index == spdi.passWordDoor_red_index)
        {
            clone = setMaterial(clone, "Red", Effect.PassWordDoor, lmi.passWordDoor_red_index);
        }
        else if (index == spdi.passWordDoor_orange_index)
        {
            clone = setMaterial(clone, "Orange", Effect.PassWordDoor, lmi.passWordDoor_orange_index);
        }
        else if (index == spdi.passWordDoor_yellow_index)
        {
            clone = setMaterial(clone, "Yellow", Effect.PassWordDoor, lmi.passWordDoor_yello_index);
        }
        else if (index == spdi.passWordDoor_green_index)
        {
            clone = setMaterial(clone, "Green", Effect.PassWordDoor, lmi.passWordDoor_green_index);
        }
        else if (index == spdi.passWordDoor_cyan_index)
        {
            clone = setMaterial(clone, "Cyan", Effect.PassWordDoor, lmi.passWordDoor_cyan_index);
        }
        else if (index == spdi.passWordDoor_blue_index)
        {
            clone = setMaterial(clone, "Blue", Effect.PassWordDoor, lmi.passWordDoor_blue_index);
        }


        else if (index == spdi.find_index_start)
        {
            clone = setMaterial(clone, "Null", Effect.Defualt, lmi.find_start_index);

        }
        else if (index == spdi.find_index_end)
        {
            clone = setMaterial(clone, "Null", Effect.Defualt, lmi.find_end_index);

        }

        // Empty cells are not activated. A pooled clone stays hidden because setInit hid it, and
        // the name "null" marks it.
        if (index != spdi.empty_index)
        {
            clone.gameObject.SetActive(true);
        }
        else
        {
            clone.name = "null";
        }


        return clone;

    }

    /// <summary>
    /// 给元素设置材质
    /// </summary>
    /// <param name="ele"></param>
    /// <param name="tag_"></param>
    /// <param name="effect"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    CalSelf setMaterial(CalSelf ele, string tag_, Effect effect, int index)
    {
        // The element needs a child named "element" with a renderer; index selects the slot in
        // resourcesMats.
        Renderer r = ele.transform.Find("element").renderer;

        r.material = resourcesMats[index];
        ele.effect = effect;

        // Remover and explode effects also get an overlay. Explode uses the exp overlay, H uses
        // the hv overlay rotated 90° about z, and V uses the hv overlay unrotated.
        if (effect == Effect.ExplodeElement)
        {
            ele = setEffState(ele);

        }
        else if (effect == Effect.ReMoveElementH)
        {
            ele = setEffState(ele, new Vector3(0, 0, 90));
        }
        else if (effect == Effect.ReMoveElementV)
        {
            ele = setEffState(ele, Vector3.zero);
        }

        ele.transform.tag = tag_;
        ele.index_element = index;
        ele.index_map = index_map;

        return ele;

    }


    /// <summary>
    /// 效果
    /// </summary>
    /// <param name="ele"></param>
    /// <param name="euler"></param>
    /// <returns></returns>
    CalSelf setEffState(CalSelf ele, Vector3 euler)
    {

        // Takes an hv overlay from its free list (reactivating it) or instantiates one. It is
        // placed state_pos away from the element, parented to ele.eleTransform with the given
        // local rotation, and recorded in ele.eff_hv_state so inIt can return it.
        GameObject g;

        if (eff_hvState_list.Count <= 0)
        {
            g = Instantiate(eff_hv_state) as GameObject;
        }
        else
        {
            g = eff_hvState_list[0];

            eff_hvState_list.RemoveAt(0);

            g.SetActive(true);

        }

        g.transform.position = ele.transform.position + state_pos;
        g.transform.parent = ele.eleTransform;
        g.transform.localEulerAngles = euler;

        ele.eff_hv_state = g;
        
        return ele;

    }
    /// <summary>
    /// Exp counterpart of the overload above: same pooling and placement, no rotation set, and the
    /// overlay is recorded in ele.eff_exp_state.
    /// </summary>
    CalSelf setEffState(CalSelf ele)
    {
        GameObject g;

        if (eff_expState_list.Count <= 0)
        {
            g = Instantiate(eff_exp_state) as GameObject;
        }
        else
        {
            g = eff_expState_list[0];

            eff_expState_list.RemoveAt(0);

            g.SetActive(true);
        }

        g.transform.position = ele.transform.position + state_pos;
        g.transform.parent = ele.eleTransform;

        ele.eff_exp_state = g;

        return ele;

    }
    /// <summary>
    /// 设置障碍物
    /// </summary>
    /// <param name="index"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public GameObject setObs(int index, Vector3 pos)
    {

        // Takes the first free obstacle or creates a hidden one, then sizes it to one cell and
        // resets its tag and frozenCount. obs_Pre must carry an ObstacleType component and a child
        // named "element".
        GameObject clone;

        if (obs_List.Count <= 0)
        {
            clone = Instantiate(obs_Pre) as GameObject;
            clone.transform.parent = transform;
            clone.SetActive(false);
        }
        else
        {
            clone = obs_List[0];

            obs_List.RemoveAt(0);
        }

        clone.transform.position = pos;
        clone.transform.localScale = new Vector3(calS.calControl.interval_x, calS.calControl.interval_y, 1f);
       
            clone.tag = "Untagged";

        ObstacleType o = clone.GetComponent<ObstacleType>();

        o.frozenCount = FrozenCountType.DEFAULT;

        // Each of the three frozen indices sets a frozen count and a material. The two map
        // variants are drawn at 95% of the cell, e.g. an interval of 1.0 gives scale 0.95. Other
        // indices keep the default frozen count and whatever material the clone already had.
        if (index == spdi.element_Fro_index_1)
        {
            o.frozenCount = FrozenCountType.FROZEN1;
            
            clone.transform.Find("element").renderer.material = resourcesMats[lmi.element_Fro_index_1];

        }
        else if (index == spdi.map_Fro_index_1)
        {

            o.frozenCount = FrozenCountType.FROZEN1;

            clone.transform.Find("element").renderer.material = resourcesMats[lmi.map_Fro_index_1];

            clone.transform.localScale = new Vector3(calS.calControl.interval_x * 0.95f, calS.calControl.interval_y * 0.95f, 1f);

        }
        else if (index == spdi.map_Fro_index_2)
        {

            o.frozenCount = FrozenCountType.FROZEN2;

            clone.transform.Find("element").renderer.material = resourcesMats[lmi.map_Fro_index_2];

            clone.transform.localScale = new Vector3(calS.calControl.interval_x * 0.95f, calS.calControl.interval_y * 0.95f, 1f);

        }
       
     
        clone.SetActive(true);

        return clone;
    }
	
	/// <summary>
	/// Places the next wall piece from wall_list, which holds obs_Pre clones counted by count_udlr.
	/// Every side uses the left-wall material and gets its direction from rotation about z: left
	/// 0°, right -180°, up -90°, down 90°. Scales are fixed, e.g. 1.25 by 1.1 for up and down. An
	/// index matching no side keeps the piece's current rotation and scale.
	/// </summary>
	public void setWall(int index, Vector3 pos) {
		
		if (wall_list.Count <= count_udlr)
        {
            GameObject clone = Instantiate(obs_Pre) as GameObject;

            clone.transform.parent = transform;

            clone.SetActive(false);

            wall_list.Add(clone);
        }

        GameObject g = wall_list[count_udlr];

        g.transform.position = pos;

        g.SetActive(true);

        ObstacleType o = g.GetComponent<ObstacleType>();

        o.frozenCount = FrozenCountType.DEFAULT;

        g.transform.Find("element").renderer.material = resourcesMats[lmi.wallObs_Left_index];

        if (index == spdi.wallObs_Left_index)
        {
            g.transform.eulerAngles = Vector3.zero;
            g.transform.localScale = new Vector3(1.1f, 1.2f, 1f);
        }
        else if (index == spdi.wallObs_Right_index)
        {
            g.transform.localScale = new Vector3(1.1f, 1.2f, 1f);
            g.transform.eulerAngles = new Vector3(0f, 0, -180);
        }
        else if (index == spdi.wallObs_Up_index)
        {

            g.transform.localScale = new Vector3(1.25f, 1.1f, 1f);
            g.transform.eulerAngles = new Vector3(0f, 0, -90);
        }
        else if (index == spdi.wallObs_Down_index)
        {
            g.transform.localScale = new Vector3(1.25f, 1.1f, 1f);
            g.transform.eulerAngles = new Vector3(0, 0, 90);
        }

       
        count_udlr++;
		
	}
	
	
	/// <summary>
	/// Places the next boy/girl marker and records its cell. name_ must be "i,j" with two integers,
	/// e.g. "3,5" adds Vector2(3, 5) to boy_low_indexs. Any other form throws in the split or
	/// int.Parse step; by then the marker is already shown and the counter has not moved.
	/// </summary>
	public void setBoy_Low(Vector3 pos, string name_) {
        if (boy_girl_Low.Count <= count_boy_girl)
        {
            GameObject g = Instantiate(boy_girl_out_Pre) as GameObject;

            g.name = name_;

            g.SetActive(false);

            g.transform.parent = transform;

            boy_girl_Low.Add(g);
        }

        boy_girl_Low[count_boy_girl].transform.position = pos;

        boy_girl_Low[count_boy_girl].SetActive(true);

        boy_girl_Low[count_boy_girl].name = name_;

        string[] cell = name_.Split(new char[] { ',' });

        int i = int.Parse(cell[0]);
        int j = int.Parse(cell[1]);

        boy_low_indexs.Add(new Vector2(i, j));

        count_boy_girl++;
		
		
	}
	
	
	
	/// <summary>
	/// Shows the next entry logo at pos, reusing or creating a clone counted by count_enter_logo.
	/// </summary>
	public void getEnter_Logo(Vector3 pos) {
	
		if (enter_list.Count <= count_enter_logo)
        {
            GameObject g = Instantiate(enter_logo_Pre) as GameObject;
            g.SetActive(false);
            g.transform.parent = transform;

            enter_list.Add(g);
        }

        enter_list[count_enter_logo].transform.position = pos;

        enter_list[count_enter_logo].SetActive(true);

        count_enter_logo++;

	}
	
	/// <summary>
	/// Same scheme as getEnter_Logo, for exit logos counted by count_out_logo.
	/// </summary>
	public void getOut_Logo(Vector3 pos) {
		
		if (out_list.Count <= count_out_logo)
        {
            GameObject g = Instantiate(out_logo_Pre) as GameObject;
            g.SetActive(false);
            g.transform.parent = transform;

            out_list.Add(g);
        }

        out_list[count_out_logo].transform.position = pos;

        out_list[count_out_logo].SetActive(true);

        count_out_logo++;
		
	}

    public void setFindPath(Vector3 pos, int type)
    {
        // Creates a new path piece at pos on each call, without pooling. Types 0 and 1 use
        // findPath1 and types 2 to 5 use findPath2, each with its own z rotation and scale. Where
        // a piece is turned by ±90°, the x scale takes interval_y and the y scale takes
        // interval_x, because the rotation swaps the axes. type must be between 0 and 5.
        GameObject clone = null;
        if (type == 0)
        {
            clone = Instantiate(findPath1, pos, findPath1.transform.rotation) as GameObject;
            clone.transform.localScale = new Vector3(calS.calControl.interval_x * 1.02f, calS.calControl.interval_y * 1.01f, 1f);
        }
        else if (type == 1)
        {
            clone = Instantiate(findPath1, pos, findPath1.transform.rotation) as GameObject;

            clone.transform.eulerAngles = new Vector3(0, 0, 90);
          
            clone.transform.localScale = new Vector3(calS.calControl.interval_y * 1.05f, calS.calControl.interval_x * 1.02f, 1f);
      

        }
        else if (type == 2)
        {
            clone = Instantiate(findPath2, pos, findPath2.transform.rotation) as GameObject;

            clone.transform.eulerAngles = new Vector3(0f, 0f, 90);

            clone.transform.localScale = new Vector3(calS.calControl.interval_y * 1.04f, calS.calControl.interval_x * 1.02f, 1f);

        }
        else if (type == 3)
        {
            clone = Instantiate(findPath2, pos, findPath2.transform.rotation) as GameObject;

            clone.transform.localScale = new Vector3(calS.calControl.interval_x, calS.calControl.interval_y * 1.025f, 1f);

        }
        else if (type == 4)
        {
            clone = Instantiate(findPath2, pos, findPath2.transform.rotation) as GameObject;

            clone.transform.eulerAngles = new Vector3(0, 0, 180);

            clone.transform.localScale = new Vector3(calS.calControl.interval_x * 1.02f, calS.calControl.interval_y * 0.98f, 1f);

        }
        else if (type == 5)
        {
            clone = Instantiate(findPath2, pos, findPath2.transform.rotation) as GameObject;

            clone.transform.eulerAngles = new Vector3(0, 0, -90);

            clone.transform.localScale = new Vector3(calS.calControl.interval_y * 0.97f, calS.calControl.interval_x * 1.01f, 1f);

        }

        // Parented under the pool object; these pieces are not added to any list here.
        clone.transform.parent = transform;
    }

    public FlyToTarget pullFly()
    {
        // Each pull instantiates a fresh flyToTarget under the pool; nothing is reused, and the
        // caller owns the clone.
        FlyToTarget clone = Instantiate(flyToTarget) as FlyToTarget;

        clone.transform.parent = transform;

        return clone;

    }

    public FlyToTarget pullFlyToElement()
    {
        // Same as pullFly, using the flyToElement prefab.
        FlyToTarget clone = Instantiate(flyToElement) as FlyToTarget;

        clone.transform.parent = transform;

        return clone;

    }
    
    public FlyToTarget pullFlyToPos_jewel()
    {
        // Same as pullFly, using the flyToPos_jewel prefab.
        FlyToTarget clone = Instantiate(flyToPos_jewel) as FlyToTarget;

        clone.transform.parent = transform;

        return clone;

    }

}
