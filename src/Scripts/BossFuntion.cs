/*
 * Runs the boss turn. After a delay, bossWork_ takes the current BossParms entry, collects
 * candidate board cells into index_vec2 with one of the find scans and shows the boss helper. It
 * then starts up to count startChange coroutines, each of which draws a random cell from
 * index_vec2, flies an effect to it and converts the element to the chosen type. Which scan is
 * used depends on BossParms.typeString, a random roll against it, and whether the task keys
 * include ice. index_vec2 is cleared at the start of each turn and drained by startChange, while
 * index moves round-robin over bossParmsList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossFuntion : MonoBehaviour {
    public GameObject changeEffect;
    /// <summary>
    /// Prefab instantiated on first use only; the instance is kept in bossAction and reused on
    /// later turns.
    /// </summary>
    public BossAction bossActionPre;
    BossAction bossAction;//乳牛
    public FlyToTarget flyTT;
    /// <summary>
    /// Candidate cells stored as (i, j) with x holding i and y holding j; the find scans fill it
    /// and each startChange removes one entry.
    /// </summary>
    List<Vector2> index_vec2 = new List<Vector2>();
    //数据控制
    CalScore calS = CalScore.GetInstance;
    SpecialDataInfo spdi = SpecialDataInfo.GetInstance;

    float timeFly = .5f;

    static Dictionary<string, int> hk;
    /// <summary>
    /// Position in calS.bossParmsList of the entry the next turn uses; it wraps to 0 after the last
    /// entry.
    /// </summary>
    int index;
    /// <summary>
    /// Counts started turns, so a turn can tell at its end whether a newer one began while it was
    /// running.
    /// </summary>
    int visCount;
    /// <summary>
    /// Pause between showing the helper and starting the first conversion.
    /// </summary>
    float TimeArmRotate = .5f;

    //--------------BOSS变身
    public void bossWork(float t) { StartCoroutine(bossWork_(t)); }
    IEnumerator bossWork_(float t)
    {
        yield return new WaitForSeconds(t);
        if (calS.isGetResult) { Debug.Log(" boss is cannot work ! it is getResult !"); yield break; }
        Debug.Log("boss work !");
        visCount++;
        // This turn's number, compared at the end so that only the most recent turn schedules
        // hiding the helper.
        int visCount_ = visCount;
        index_vec2.Clear();
        bool isChange = false;
        int type = calS.bossParmsList[index].index;
        //导弹数量到达最大
        if (type == spdi.zhaDan_index && calS.calControl.prozhadan.curCount >= calS.calControl.prozhadan.maxCount)
        {
            // With a single entry there is no fallback, so the turn ends; otherwise the next
            // entry's type is used instead, without checking that entry's own limits.
            if (calS.bossParmsList.Count == 1)
            {
                yield break;
            }
            else
            {
                // Round-robin step: with 3 entries, index 2 wraps to 0 and index 1 becomes 2.
                index = (index + 1) >= calS.bossParmsList.Count ? 0 : index + 1;
                type = calS.bossParmsList[index].index;
            }
        }
        // An entry with count 0 only advances index and ends the turn, so the following entry is
        // used next time.
        if (calS.bossParmsList[index].count == 0)
        {
            index = (index + 1) >= calS.bossParmsList.Count ? 0 : index + 1;
            yield break;
        }
        // typeString "101" selects the plain mode; any other value is parsed as a percentage, so
        // with "30" a roll of 0..29 takes the first branch below.
        if (BossParms.typeString == "101")
        {
            // An earth type targets cells around earth elements; other types take every eligible
            // cell, because task 0 with an empty types array filters nothing.
            if (type == spdi.earth_index) { findEarthMapIndex(); }
            else { findMapIndex(0); }
            int length = index_vec2.Count;
            // Each pass starts one conversion. startChange removes its cell from index_vec2 before
            // its first yield, so the length read afterwards already reflects that removal, and
            // the loop stops once the candidates run out.
            for (int i = 0; i < calS.bossParmsList[index].count; i++)
            {
                //第一次执行时需要兼容的操作
                if (!isChange)
                {
                    // Only before the first conversion: show the helper, wait for its arm, then
                    // play the boss sound.
                    if (length != 0)
                    {
                        instantiateDog();
                        yield return new WaitForSeconds(TimeArmRotate);
                        calS.calControl.soundControl.playBoss();
                    }
                }
                if (length == 0) { break; }
                StartCoroutine(startChange(type, timeFly, length));
                isChange = true;
                length = index_vec2.Count;
            }
        }
        else
        {
            // A roll from 0 to 99; values below the typeString percentage select the task-aware
            // branch.
            int rand = Random.Range(0, 100);
            if (rand < int.Parse(BossParms.typeString))
            {
                bool isIce = false;
                List<int> type_list = new List<int>();
                // Maps each task key to a colour code 1..6 or to 7 for ice. The first ice task
                // stops the scan and switches to ice handling; otherwise the non-zero codes are
                // collected.
                for (int i = 0; i < calS.task_key_list.Count; i++)
                {
                    int type_ = getType(calS.task_key_list[i]);
                    if (type_ == 7)
                    {
                        isIce = true;
                        break;
                    }
                    else if (type_ != 0)
                    {
                        type_list.Add(type_);
                    }
                }
                if (isIce)
                {
                    // Frozen cells are targeted first; when they run out mid-turn, the loop
                    // rescans with findMapIndex(0), which refills the empty list with every
                    // eligible cell.
                    findIceMapIndex(true);
                    int length = index_vec2.Count;
                    for (int i = 0; i < calS.bossParmsList[index].count; i++)
                    {
                        if (length == 0)
                        {
                            findMapIndex(0);
                            length = index_vec2.Count;
                            if (length == 0) { break; }
                        }
                        if (!isChange)
                        {
                            if (length != 0)
                            {
                                instantiateDog();
                                yield return new WaitForSeconds(TimeArmRotate);
                                calS.calControl.soundControl.playBoss();
                            }
                        }
                        if (length == 0) { break; }
                        StartCoroutine(startChange(type, timeFly, length));
                        isChange = true;
                        length = index_vec2.Count;
                    }
                }
                else
                {
                    int[] types = new int[type_list.Count];
                    for (int i = 0; i < types.Length; i++)
                    {
                        types[i] = type_list[i];
                    }
                    // Task 1 keeps only cells whose index_map is one of the task codes, so types
                    // {1, 4} keeps cells with index_map 1 or 4; an empty list filters nothing.
                    findMapIndex(1, types);
                    int length = index_vec2.Count;
                    for (int i = 0; i < calS.bossParmsList[index].count; i++)
                    {
                        if (!isChange)
                        {
                            if (length != 0)
                            {
                                instantiateDog();
                                yield return new WaitForSeconds(TimeArmRotate);
                                calS.calControl.soundControl.playBoss();
                            }
                        }
                        if (length == 0) { break; }
                        StartCoroutine(startChange(type, timeFly, length));
                        isChange = true;
                        length = index_vec2.Count;
                    }
                }
            }
            else
            {
                bool isIce = false;
                List<int> type_list = new List<int>();
                // Same task-key scan as in the branch above; only the cell selection that follows
                // differs.
                for (int i = 0; i < calS.task_key_list.Count; i++)
                {
                    int type_ = getType(calS.task_key_list[i]);
                    if (type_ == 7)
                    {
                        isIce = true;
                        break;
                    }
                    else if (type_ != 0)
                    {
                        type_list.Add(type_);
                    }
                }
                if (isIce)
                {
                    // Both calls below collect non-obstacle cells without a frozen overlay;
                    // findIceMapIndex(false) also skips cells holding an eff_boomG element, while
                    // findNoneIceMap keeps them.
                    bool isFrozen = calS.bossParmsList[index].index != spdi.map_Fro_index_1 && calS.bossParmsList[index].index != spdi.map_Fro_index_2;
                    if (isFrozen) { findIceMapIndex(false); }
                    else { findNoneIceMap(); }
                    int length = index_vec2.Count;
                    for (int i = 0; i < calS.bossParmsList[index].count; i++)
                    {
                        // If the selected cells run out, the loop falls back to every eligible
                        // cell, as in the ice branch above.
                        if (length == 0)
                        {
                            findMapIndex(0);
                            length = index_vec2.Count;
                            if (length == 0) { break; }
                        }
                        if (!isChange)
                        {
                            if (length != 0)
                            {
                                instantiateDog();
                                yield return new WaitForSeconds(TimeArmRotate);
                                calS.calControl.soundControl.playBoss();
                            }

                        }
                        if (length == 0) { break; }
                        StartCoroutine(startChange(type, timeFly, length));
                        isChange = true;
                        length = index_vec2.Count;
                    }
                }
                else
                {
                    // Earth types still target earth neighbourhoods here; the task codes apply
                    // only to other types.
                    if (type == spdi.earth_index) { findEarthMapIndex(); }
                    else
                    {
                        int[] types = new int[type_list.Count];
                        for (int i = 0; i < types.Length; i++)
                        {
                            types[i] = type_list[i];
                        }
                        // Task 0 drops cells whose index_map matches a task code, so types {2}
                        // excludes every cell with index_map 2.
                        findMapIndex(0, types);
                    }

                    int length = index_vec2.Count;
                    for (int i = 0; i < calS.bossParmsList[index].count; i++)
                    {
                        if (!isChange)
                        {
                            if (length != 0)
                            {
                                instantiateDog();
                                yield return new WaitForSeconds(TimeArmRotate);
                                calS.calControl.soundControl.playBoss();
                            }
                        }
                        if (length == 0) { break; }
                        StartCoroutine(startChange(type, timeFly, length));
                        isChange = true;
                        length = index_vec2.Count;
                    }
                }
            }
        }
        // Hides the helper a second later, but only if no newer turn has started, so an
        // overlapping turn keeps it on screen.
        if (bossAction != null && visCount_ == visCount)
        {
            StartCoroutine("enableBoss");
        }
        if (isChange)
        {
            if (!calS.calControl.isLinking_Remove)
            {
                StartCoroutine(calS.calControl.setRefresh(.5f));
            }
            // index advances only after a turn that converted at least one cell, so an entry whose
            // scan found nothing is tried again next turn.
            index = (index + 1) >= calS.bossParmsList.Count ? 0 : index + 1;
        }

    }
    IEnumerator enableBoss()
    {
        yield return new WaitForSeconds(1f);
        bossAction.setUnActive();
    }
    /// <summary>
    /// Creates the helper under the UI effect camera on first use. Each later call clears its
    /// running tweens and any pending enableBoss before placing it again, so an earlier turn's
    /// timer cannot hide it mid-turn.
    /// </summary>
    void instantiateDog()
    {
        if (bossAction == null)
        {
            bossAction = (BossAction)Instantiate(bossActionPre);
            bossAction.transform.parent = calS.camera_uieffect.transform;
        }
        iTween[] itE = bossAction.GetComponents<iTween>();
        for (int i = 0; i < itE.Length; i++)
        {
            Destroy(itE[i]);
        }
        StopCoroutine("enableBoss");
        bossAction.setPosition(calS.camera_uieffect);
    }
    IEnumerator startChange(int type, float t, int count)
    {
        //计算随机范围
        int index_v=Random.Range(0,count);
        // Draws one candidate uniformly from the first count entries of index_vec2.
        int i=(int)index_vec2[index_v].x; int j=(int)index_vec2[index_v].y;
        int length = count;
        bool[] isSpecial = new bool[count];
        // Redraws while the drawn cell holds a special element (effect other than Defualt). Each
        // such cell is marked and an unmarked one is drawn, and length counts down. With count 3,
        // at most two redraws happen before the third draw is used, special or not.
        while (length>1&&calS.calControl.elements_self[i, j] != null && calS.calControl.elements_self[i, j].effect != Effect.Defualt
                && !isSpecial[index_v])
        {
            isSpecial[index_v] = true;
            //判断是否需要再次随机
            if (judgeIsCanRandom(isSpecial))
            {
                do
                {
                    index_v = Random.Range(0, count);
                } while (isSpecial[index_v]);
            }
            i = (int)index_vec2[index_v].x; j = (int)index_vec2[index_v].y;
            length--;
        }
        // The cell leaves the shared list before any yield, so bossWork_'s next length read and
        // later startChange calls cannot draw it again.
        index_vec2.RemoveAt(index_v);
        // Obstacle or inactive cells are used up from the list but not converted.
        if (!calS.calControl.isActives[i,j]||calS.calControl.isObstacles[i,j]) { yield break; }
        var fly = (FlyToTarget)Instantiate(flyTT);
        fly.flyToTwoFromOne(bossAction.point.position, calS.calControl.elementPos[i, j], t);
        yield return new WaitForSeconds(t);
        //如果是雪花，判断是否过关
        if (type == spdi.map_Fro_index_1 || type == spdi.map_Fro_index_2)
        {
            // A frost conversion is abandoned if calS.task_key_list has emptied during the flight.
            if (calS.task_key_list.Count == 0)
            {
                yield break;
            }
        }
        //过关还是需要将特效进行摆放
        if (!calS.calControl.isActives[i,j]||calS.calControl.isObstacles[i,j]) { yield break; }
        // The cell is checked again here because it can change during the flight; the effect is
        // offset by (0, -0.25, -2) from the element position.
        Instantiate(changeEffect, calS.calControl.elementPos[i, j]-new Vector3(0,.25f,2), changeEffect.transform.rotation);
        calS.calControl.calProcedure.changeStateBoss(i, j, type);
        if (type == spdi.map_Fro_index_1 || type == spdi.map_Fro_index_2)
        {
            // Each frost conversion adds 1 under calS.key_bingkuai in calS.taskHashNew.
            calS.HashAdd(calS.taskHashNew, calS.key_bingkuai, 1);
        }
        // The removal check at (i, j) runs one frame after the state change.
        yield return null;
        calS.calControl.judgeRemoveElementAll(i, j);
    }
    /// <summary>
    /// True while at least one candidate is unmarked, so the redraw loop in startChange cannot spin
    /// forever.
    /// </summary>
    bool judgeIsCanRandom(bool[] isSpecial)
    {
        for (int i = 0; i < isSpecial.Length; i++)
        {
            if (!isSpecial[i]) { return true; }
        }
        return false;
    }
    /// <summary>
    /// Obstacle or inactive cells are excluded by every find scan through this check.
    /// </summary>
    bool judgeIsObstacle(int i, int j) {
        if (calS.calControl.isObstacles[i, j] || !calS.calControl.isActives[i, j])
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Scans rows start_N..N-1 across all columns and skips obstacles, empty cells and cells
    /// holding an eff_boomG element. With task 0, a cell is dropped when its index_map is in types;
    /// with any other task, it is kept only when it is. An empty types array keeps all cells.
    /// </summary>
    void findMapIndex(int task,params int[] types)
    {
        //正常寻找
        bool isContain = true;
        int start_i = calS.calControl.start_N;
        for (int j = start_i; j < calS.calControl.N; j++)
        {
            for (int i = 0; i < calS.calControl.M; i++)
            {
                //待选范围
                if (judgeIsObstacle(i, j))
                {
                    continue;
                }
                if (calS.calControl.elements_self[i, j] == null)
                {
                    continue;
                }
                CalSelf cs = calS.calControl.elements_self[i, j];
                //特殊区域限制
                if (cs.eff_boomG != null) { continue; }
                // Reset for each cell; the filter below can only clear it.
                isContain = true;
                //判断是否需要去重判断
                if (types != null)
                {
                    int mapIndex = cs.index_map;
                    for (int a = 0; a < types.Length; a++)
                    {
                        if (types[a] == mapIndex)
                        {
                            if (task == 0) { isContain = false; }
                            break;
                        }
                        else
                        {
                            if (a == (types.Length - 1))
                            {
                                if (task != 0)
                                {
                                    isContain = false;
                                }
                            }
                        }
                    }
                }
                if (isContain)
                {
                    index_vec2.Add(new Vector2(i, j));
                }
            }
        }
    }
    /// <summary>
    /// isIce true gathers cells with a frozen overlay, and false gathers cells without one. A cell
    /// holding an eff_boomG element is skipped, but a cell with no element still qualifies.
    /// </summary>
    void findIceMapIndex(bool isIce)
    {
        //1.找到冰块 2.再找其他
        int start_i = calS.calControl.start_N;
        for (int j = start_i; j < calS.calControl.N; j++)
        {
            for (int i = 0; i < calS.calControl.M; i++)
            {
                //排除障碍物
                if (judgeIsObstacle(i, j))
                {
                    continue;
                }
                //寻找冰块操作
                if ((isIce && calS.calControl.mapObsInfo.mapFrozens[i, j] != null) || (!isIce
                    && calS.calControl.mapObsInfo.mapFrozens[i, j] == null))
                {
                    if (calS.calControl.elements_self[i, j] != null)
                    {
                        CalSelf cs = calS.calControl.elements_self[i, j];
                        //特殊区域限制
                        if (cs.eff_boomG != null) { continue; }
                    }
                    index_vec2.Add(new Vector2(i, j));
                }
            }
        }
    }
    /// <summary>
    /// For every non-obstacle earth element (name equal to calS.key_earth), adds its 3x3
    /// neighbourhood clipped to columns 0..M-1 and rows start_N..N-1, skipping obstacles and cells
    /// already listed. An earth element in a corner adds at most 4 cells.
    /// </summary>
    void findEarthMapIndex()
    {
        int start_i = calS.calControl.start_N;
        for (int j = start_i; j < calS.calControl.N; j++)
        {
            for (int i = 0; i < calS.calControl.M; i++)
            {
                //找到地震图标 进行范围覆盖
                if (!judgeIsObstacle(i, j) && calS.calControl.elements_self[i, j] != null
                    && calS.calControl.elements_self[i, j].name == calS.key_earth)
                {
                    for (int a = -1; a < 2; a++)
                    {
                        for (int b = -1; b < 2; b++)
                        {
                            if (i + a < 0 || i + a >= calS.calControl.M || j + b < start_i
                                || j + b >= calS.calControl.N) { continue; }
                            if (!judgeIsObstacle(i + a, j + b)
                                && !index_vec2.Contains(new Vector2(i + a, j + b)))
                            {
                                index_vec2.Add(new Vector2(i + a, j + b));
                            }
                        }
                    }
                }
            }
        }
    }
    void findNoneIceMap()
    {
        // Adds each non-obstacle cell without a frozen overlay once, whether or not it holds an
        // element.
        int start_i = calS.calControl.start_N;
        for (int j = start_i; j < calS.calControl.N; j++)
        {
            for (int i = 0; i < calS.calControl.M; i++)
            {
                //排除障碍物
                if (judgeIsObstacle(i, j))
                {
                    continue;
                }
                //空白图标
                if (calS.calControl.mapObsInfo.mapFrozens[i, j] == null && !index_vec2.Contains(new Vector2(i, j))) { index_vec2.Add(new Vector2(i, j)); }
            }
        }
    }
    /// <summary>
    /// Maps task keys to codes: red through blue give 1..6, ice1 gives 7, and any other key gives
    /// 0, which bossWork_ ignores.
    /// </summary>
    public int getType(string key)
    {
        int type = 0;
        switch (key)
        {
            case "red":
                type = 1;
                break;
            case "orange":
                type = 2;
                break;
            case "yellow":
                type = 3;
                break;
            case "green":
                type = 4; ;
                break;
            case "cyan":
                type = 5;
                break;
            case "blue":
                type = 6;
                break;
            case "ice1":
                type = 7; ;
                break;
        }
        return type;
    }
}
/// <summary>
/// One boss option: the map icon type to convert cells to and how many cells to pick per turn.
/// </summary>
public class BossParms
{
    public int index;//图标
    public int count;//选取的个数
    public BossParms() { }
    public BossParms(int index_, int count_) { this.index = index_; this.count = count_; }
    /// <summary>
    /// Shared by all instances; bossWork_ treats "101" as the plain mode and any other value as a
    /// percentage chance.
    /// </summary>
    public static string typeString = "0";
}
