/*
 * Tracks grid cells taken over by spreading virus tiles, grows them by one neighbouring cell per
 * call, and blocks swaps whose effects would reach a virus. Positions live in indexs_Pos and are
 * mirrored into calControl.isObstacles by addViruses_ij and removeViruses_ij. startExtend, run
 * directly or after a delay through toStartExtend, first scans the four neighbours of every
 * tracked cell with judgeIsCouldExtend. That scan sets the shared flags isCouldExtend and
 * isExistNormal as a side effect. It then keeps picking random tracked cells until isToChange
 * starts the changeElement coroutine on a neighbour, while the judgeIsToChange overloads return
 * false when a virus sits in a swap's reach.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VirusesControl : MonoBehaviour 
{
    public CalControl calControl;
    /// <summary>
    /// Shared singleton that supplies the tag sets (boy, wood) and the spawn index for new virus
    /// tiles.
    /// </summary>
    private SpecialDataInfo spdi = SpecialDataInfo.GetInstance;
    /// <summary>
    /// First coordinate is bounded by calControl.M and the second by start_N..N-1; the values are
    /// whole numbers, so Vector2 equality in Contains and Remove matches reliably.
    /// </summary>
    private List<Vector2> indexs_Pos = new List<Vector2>();   //病灶 位置
    [HideInInspector]
    public bool isViruses;      //病灶是否出现   否则继续掉落
    [HideInInspector]
    public bool isExistNormal;
    [HideInInspector]
    public bool isCouldExtend;  //当前病灶  是否存在可扩散位置
    public void inIt()
    {
        // isCouldExtend is not reset here; startExtend clears it before each scan.
        isExistNormal = false;
        isViruses = false;
        indexs_Pos.Clear();
    }
    public void addViruses_ij(int i, int j)
    {
        Vector2 pos = new Vector2(i, j);
        // The guard keeps one entry per cell on repeated adds, but the obstacle flag is set either
        // way.
        if(!indexs_Pos.Contains(pos))
        {
            indexs_Pos.Add(new Vector2(i, j));
        }
        calControl.isObstacles[i, j] = true;      //设置障碍物
    }
    public void removeViruses_ij(int i, int j)
    {
        Vector2 pos = new Vector2(i, j);
        // The obstacle flag is cleared and the sound plays even when the cell was not tracked.
        if(indexs_Pos.Contains(pos))
        {
            indexs_Pos.Remove(new Vector2(i, j));
        }
        calControl.isObstacles[i, j] = false;      //取消障碍物
        calControl.soundControl.playObs();
    }
    private void startExtend()
    {
        if (!isViruses) return;
        int virusCount = indexs_Pos.Count;
        // An empty list switches isViruses off, so later calls do nothing until it is set again.
        if(virusCount <= 0)
        {
            Debug.Log("none chocolates");
            isViruses = false;
            return;
        }
        // Both flags are cleared here so they reflect only this scan.
        isExistNormal = false;
        isCouldExtend = false;
        int i = 0, j = 0;
        //检查一遍
        for (int m = 0; m < virusCount; m++)
        {
            i = (int)indexs_Pos[m].x;
            j = (int)indexs_Pos[m].y;
            // judgeIsCouldExtend always runs first, so its flag side effects happen on every
            // check. A break needs an extendable neighbour and a Normal element already seen
            // somewhere in the scan. Example: if (i-1, j) is an empty active cell and no Normal
            // has been seen yet, the scan moves on without breaking.
            if (judgeIsCouldExtend(i - 1, j) && isExistNormal)
                break;
            if (judgeIsCouldExtend(i + 1, j) && isExistNormal)
                break;
            if (judgeIsCouldExtend(i, j - 1) && isExistNormal)
                break;
            if (judgeIsCouldExtend(i, j + 1) && isExistNormal)
                break;
            // Reached only on the last entry without an earlier break; if no tracked cell had any
            // extendable neighbour, nothing is converted this turn.
            if(m == virusCount - 1 && !isCouldExtend)
            {
                Debug.Log("cannot extend!");
                return;
            }
        }
        //随机病灶
        int virusIndex = Random.Range(0, virusCount);
        i = (int)indexs_Pos[virusIndex].x;
        j = (int)indexs_Pos[virusIndex].y;
        // A cell whose isToChange returns false is replaced by a fresh random pick; the loop ends
        // only once a conversion coroutine has started.
        while(!isToChange(i, j))
        {
            virusIndex = Random.Range(0, virusCount);
            i = (int)indexs_Pos[virusIndex].x;
            j = (int)indexs_Pos[virusIndex].y;
        }
    }
    /// <summary>
    /// Collects the in-bounds extendable neighbours in the order (m,n+1), (m,n-1), (m-1,n), (m+1,n)
    /// and picks one at random. An empty or Normal target is converted at once, and so is a lone
    /// special target when no Normal was seen. Otherwise the first other neighbour that is empty or
    /// Normal is taken, and the picked special target is used only if no Normal exists. Returns
    /// true when a coroutine was started.
    /// </summary>
    private bool isToChange(int m, int n)    //统计周围可占领的对象 
    {
        List<Vector2> indexs_MN = new List<Vector2>(0);
        if(!judgeIsOutOfBounds(m, n + 1) && judgeIsCouldExtend(m, n + 1))
        {
            indexs_MN.Add(new Vector2(m, n + 1));
        }
        if (!judgeIsOutOfBounds(m, n - 1) && judgeIsCouldExtend(m, n - 1))
        {
            indexs_MN.Add(new Vector2(m, n - 1));
        }
        if (!judgeIsOutOfBounds(m - 1, n) && judgeIsCouldExtend(m - 1, n))
        {
            indexs_MN.Add(new Vector2(m - 1, n));
        }
        if (!judgeIsOutOfBounds(m + 1, n) && judgeIsCouldExtend(m + 1, n))
        {
            indexs_MN.Add(new Vector2(m + 1, n));
        }
        int count_target = indexs_MN.Count;
        if (count_target == 0)
            return false;
        int index_target = Random.Range(0, count_target);
        int i = (int)indexs_MN[index_target].x;
        int j = (int)indexs_MN[index_target].y;
        if(calControl.elements_self[i,j] == null)
        {
            StartCoroutine(changeElement(i, j));
            return true;
        }
        else
        {
            CalSelf cs = calControl.elements_self[i, j];
            // Example: the only candidate holds a striped element and isExistNormal is false, so
            // that element is converted instead of failing.
            if(cs.effect == Effect.Normal || (count_target == 1 && !isExistNormal))
            {
                StartCoroutine(changeElement(i, j));
                return true;
            }
            else
            {
                int ii = 0, jj = 0;
                for(int k = 0; k < count_target; k ++)
                {
                    if(index_target == k)
                        continue;
                    ii = (int)indexs_MN[k].x;
                    jj = (int)indexs_MN[k].y;
                    cs = calControl.elements_self[ii, jj];
                    if (cs == null || cs.effect == Effect.Normal)
                    {
                        StartCoroutine(changeElement(ii, jj));
                        return true;
                    }
                }
                // isExistNormal here carries what startExtend's scan and the calls above found;
                // nothing in this method clears it.
                if(!isExistNormal)
                {
                    StartCoroutine(changeElement(i, j));
                    return true;
                }
            }
        }
        // Returned when the picked target is special, no other neighbour is empty or Normal, and a
        // Normal exists elsewhere; startExtend then tries another cell.
        return false;
    }
    /// <summary>
    /// A cell is a target if it is active and empty, or active, not an obstacle, and holds an
    /// element whose tag is not in spdi.boy. The empty case does not look at isObstacles.
    /// </summary>
    private bool judgeIsCouldExtend(int i, int j)
    {
        if (judgeIsOutOfBounds(i, j))
            return false;
        if(calControl.isActives[i, j] && calControl.elements_self[i, j] == null)
        {
            isCouldExtend = true;
            return true;
        }
        else if (calControl.isActives[i, j] && !calControl.isObstacles[i, j] 
            && calControl.elements_self[i, j] != null
            && (!spdi.boy.Contains(calControl.elements_self[i, j].tag)))
        {
            CalSelf cs = calControl.elements_self[i, j];
            if (cs.effect == Effect.Normal)
            {
                isExistNormal = true;
            }
            isCouldExtend = true;
            return true;
        }
       return false;
    }
    private bool judgeIsOutOfBounds(int i, int j)
    {
        // Columns below start_N count as outside the playable board, just like negative indices.
        if (i < 0 || i >= calControl.M || j < calControl.start_N || j >= calControl.N)
            return true;
        return false;
    }
    /// <summary>
    /// Returns any existing element to the pool, spawns the virus tile from the pool at the cell
    /// position, and tweens it from 0.1 scale to full over 0.3s. It then marks the cell as an
    /// obstacle and tracks it. All of this runs before the single yield, so it completes in the
    /// frame StartCoroutine is called.
    /// </summary>
    private IEnumerator changeElement(int i, int j)
    {
        if(calControl.elements_self[i, j] != null)
        {
            calControl.pool.inIt(calControl.elements_self[i, j]);
        }
        calControl.elements_self[i, j] = calControl.pool.setElements(spdi.bingDong_index, calControl.elementPos[i, j]);
        calControl.elements_self[i, j].transform.localScale = new Vector3(0.1f, 0.1f, 1);
        CalSelf cs = calControl.elements_self[i, j];
        cs.moveTo(calControl.elementPos[i, j], 0, i, j);
        iTween.ScaleTo(calControl.elements_self[i, j].gameObject, Vector3.one, 0.3f);
        calControl.isObstacles[i, j] = true;
        addViruses_ij(i, j);
        calControl.soundControl.playVirusesShow();
        yield return null;
    }
    /// <summary>
    /// Dispatches on the swap type; any state not listed keeps the default true, which lets the
    /// swap proceed.
    /// </summary>
    public bool judgeIsToChange(int i, int j, int k, int l, ExchangeState state)
    {
        bool isToChange = true;
        switch (state)
        {
            case ExchangeState.HVHV: isToChange = checkHVHV(i, j, k, l); break;
            case ExchangeState.HVEXP: isToChange = checkHVEXP(i, j, k, l); break;
            case ExchangeState.HVREMOVE: isToChange = checkHVREMOVE(i, j, k, l); break;
            case ExchangeState.EXPEXP: isToChange = checkEXPEXP(i, j, k, l); break;
            case ExchangeState.EXPREMOVE: isToChange = checkEXPREMOVE(i, j, k, l); break;
            case ExchangeState.REMOVEREMOVE: isToChange = checkREMOVEREMOVE(i, j, k, l); break;
            case ExchangeState.REMOVE: isToChange = checkREMOVE(i, j, k, l); break;
        }
        return isToChange;
    }
    
    /// <summary>
    /// First rejects the swap when a virus is orthogonally next to either cell. It then steps
    /// outward by d from (p,r) along row p and column r, rejecting at the first virus that is also
    /// flagged as an obstacle. Only (p,r) is used for the cross.
    /// </summary>
    private bool checkHVHV(int p, int r, int k, int l)
    {
        if(judgeAround(p, r) || judgeAround(k,  l))
        {
            return false;
        }
        int height = calControl.M;
        int width = calControl.N;
        int start_N = calControl.start_N;
        //十字爆炸
        for (int d = 0; d < r || d < (width - r) || d < height || d < (height - d); d++)    //辐射
        {
            //中间列
            if (r + d < width && calControl.isObstacles[p, r + d] && judgeIsViruses(p, r + d))
            {
                return false;
            }
            if (r - d >= start_N && calControl.isObstacles[p, r - d] && judgeIsViruses(p, r - d))
            {
                return false;
            }
            //中间行
            if (p + d < height && calControl.isObstacles[p + d, r] && judgeIsViruses(p + d, r))
            {
                return false;
            }
            if (p - d >= 0 && calControl.isObstacles[p - d, r] && judgeIsViruses(p - d, r))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Checks two three-wide bands centred on (i,j): rows i-1..i+1 across all columns outward from
    /// j, then columns j-1..j+1 across all rows outward from i. Example: with i = 0, z = -1 is
    /// skipped because row -1 is out of range.
    /// </summary>
    private bool checkHVEXP(int i, int j, int k, int l)
    {
        if(judgeAround(i, j) || judgeAround(k, l))
        {
            return false;
        }
        int height = calControl.M;
        int width = calControl.N;
        int start_N = calControl.start_N;

        int d = 0;
        for (; ( j - d >= start_N || j + d < width ); d++)    //辐射
        {
            for (int z = -1; z < 2; z++)
            {
                if (i + z < 0 || i + z >= height) continue;
                if (j - d >= start_N && calControl.isObstacles[i + z, j - d] && judgeIsViruses(i + z, j - d))
                {
                    return false;
                }
                // d != 0 keeps column j from being checked twice, since d = 0 was already covered
                // by the left-side test.
                if (d != 0 && j + d < width && judgeIsViruses(i + z, j + d))
                {
                    return false;
                }
            }
        }
        d = 0;
        for (; (i - d >= 0 || i + d < height); d++)    //辐射
        {
            for (int z = -1; z < 2; z++)
            {
                if (j + z < 0 || j + z >= width) continue;
                if (i - d >= 0 && calControl.isObstacles[i - d, j + z] && judgeIsViruses(i - d, j + z))
                {
                    return false;
                }
                if (d != 0 && i + d < height && calControl.isObstacles[i + d, j + z] && judgeIsViruses(i + d, j + z))
                {
                    return false;
                }
            }
        }
        return true;
    }
    private bool checkHVREMOVE(int i, int j, int k, int l)
    {
        if (judgeAround(i, j) || judgeAround(k, l))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Scans the 5×5 square of offsets -2..2 around (i,j); (k,l) is not used and there is no
    /// adjacency pre-check. Example: for i = 1, rows -1..3 are tried and row -1 is skipped.
    /// </summary>
    private bool checkEXPEXP(int i, int j, int k, int l)
    {
        int height = calControl.M;
        int width = calControl.N;
        int start_N = calControl.start_N;
        //9宫格爆炸
        //----- 3 3 格 =》 5 X 5
        for (int m = -2; m < 3; m++)
        {
            for (int n = -2; n < 3; n++)
            {

                int indexI = i + m;
                int indexJ = j + n;
                if (indexI >= 0 && indexI < height && indexJ >= start_N && indexJ < width)
                {
                    if (calControl.isObstacles[indexI, indexJ] && judgeIsViruses(indexI, indexJ))
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
    private bool checkEXPREMOVE(int i, int j, int k, int l)
    {
        if(judgeAround(i, j) || judgeAround(k, l))
        {
            return false;
        }
        return true;
    }
    private bool checkREMOVEREMOVE(int i, int j, int k, int l)
    {
        // Also rejects the swap when any ordinary element anywhere on the board sits next to a
        // virus.
        if(judgeAround(i, j) || checkAllSame2() || judgeAround(k, l))
        {
            return false;
        }
        return true;
    }
    private bool checkREMOVE(int i, int j, int k, int l)
    {
        // Also rejects the swap when any cell holding the same tag as (i,j) is next to a virus; an
        // empty (i,j) never triggers this part.
        if(judgeAround(i, j) || checkAllSame(i, j))
        {
            return false;
        }
        return true;
    }
    private bool checkAllSame2()
    {
        int height = calControl.M;
        int width = calControl.N;
        int start_N = calControl.start_N;
        for (int i = 0; i < height; i++)
        {
            for (int j = start_N; j < width; j++)
            {
                // Only active, unobstructed cells whose tag is not in spdi.boy are considered.
                if(calControl.elements_self[i, j] != null && !spdi.boy.Contains(calControl.elements_self[i, j].tag) && !calControl.isObstacles[i, j] && calControl.isActives[i, j])
                {
                    //--- 周围是不是有病灶
                    if (judgeAround(i, j))
                        return true;
                }
            }
        }
        return false;
    }
    private bool checkAllSame(int i, int j)
    {
        if (calControl.elements_self[i, j] == null)
            return false;
        string tag_ = calControl.elements_self[i, j].tag;
        int height = calControl.M;
        int width = calControl.N;
        int start_N = calControl.start_N;
        for (int m = 0; m < height; m ++)
        {
            for (int n = start_N; n < width; n ++)
            {
                if(calControl.elements_self[m, n] != null && calControl.elements_self[m, n].tag == tag_)
                {
                    //--- 周围是不是有病灶
                    if (judgeAround(m, n))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// APP 是否能开始交换
    /// </summary>
    /// <param name="index_MN"></param>
    /// <returns></returns>
    public bool judgeIsToChange(List<ParameterVector2> index_MN)
    {
        bool isToChange = true;
        int count_index = index_MN.Count;
        int i = 0, j = 0;
        // Stops at the first listed cell whose effect would reach a virus. A Normal cell counts
        // only when it has no frozen overlay and is adjacent to a virus; a bomb counts when
        // adjacent. ReMoveElementH scans column j and ReMoveElementV scans row i. Empty cells and
        // other effects never block.
        for (int z = 0; z < count_index; z ++)
        {
            i = index_MN[z].x;
            j = index_MN[z].y;
            if(calControl.elements_self[i, j] != null)
            {
                CalSelf cs = calControl.elements_self[i, j];
                if(cs.effect == Effect.Normal)   //比如 H
                {
                    if(calControl.mapObsInfo.elementFrozens[i, j] == null && judgeNormal(i, j))
                    {
                        isToChange = false;
                        break;
                    }
                }
                else if(cs.effect == Effect.ExplodeElement) //十字炸弹
                {
                    if(judgeExp(i, j))
                    {
                        isToChange = false;
                        break;
                    }
                }
                else if(cs.effect == Effect.ReMoveElementH) //横条塔
                {
                    if(judgeH(i, j))
                    {
                        isToChange = false;
                        break;
                    }
                }
                else if(cs.effect == Effect.ReMoveElementV)    //竖条塔
                {
                    if(judgeV(i, j))
                    {
                        isToChange = false;
                        break;
                    }
                }
            }
        }
        return isToChange;
    }

    public void toStartExtend(float t)
    {
        // Invoke looks the method up by name string, so renaming startExtend would break this
        // delayed call without a compile error.
        Invoke("startExtend", t); 
    }
    public void toStartExtend()
    { 
        startExtend(); 
    }

    private bool judgeNormal(int i, int j)
    {
        return judgeAround(i, j);
    }
    private bool judgeExp(int i, int j)
    {
        return judgeAround(i, j);
    }
    /// <summary>
    /// Only j is used: every first index 0..M-1 in column j is checked.
    /// </summary>
    private bool judgeH(int i, int j)
    {
        int heignt = calControl.M;
        for (int m = 0; m < heignt; m++)  //列
        {
            if (judgeIsViruses(m, j))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Only i is used: every column from start_N to N-1 in that row is checked.
    /// </summary>
    private bool judgeV(int i, int j)
    {
        int width = calControl.N;
        int start_N = calControl.start_N;
        for (int n = start_N; n < width; n++)
        {
            if (judgeIsViruses(i, n))
            {
                return true;
            }
        }
        return false;
    }
    private bool judgeAround(int i, int j)
    {
        for (int m = -1; m < 2; m ++)
        {
            for (int n = -1; n < 2; n++)
            {
                // Skipping |m| == |n| removes the centre and the four diagonals, leaving the four
                // orthogonal neighbours. Example: for (2,3) it checks (1,3), (2,2), (2,4) and
                // (3,3).
                if (Mathf.Abs(m) == Mathf.Abs(n))
                    continue;
                int p = i + m;
                int r = j + n;
                if (judgeIsOutOfBounds(p, r))
                {
                    continue;
                }
                if (judgeIsViruses(p, r))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// There is no bounds check here, so callers must pass in-range indices. A cell counts only if
    /// it is active, holds an element tagged spdi.wood, and that element has the Viruses effect.
    /// </summary>
    private bool judgeIsViruses(int p, int r)
    {
        if (calControl.isActives[p, r] && calControl.elements_self[p, r] != null && calControl.elements_self[p, r].CompareTag(spdi.wood)
            && calControl.elements_self[p, r].effect == Effect.Viruses)
        {
            return true;
        }
        return false;
    }
}
