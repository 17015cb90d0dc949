/*
 * Carries out what follows a match or a triggered effect. It clears elements, fires row, column,
 * square and same-tag effects, and damages ice, crates, earth, viruses and password doors. It also
 * adds score, finds hints and dead boards, and applies tools. It works directly on CalControl's
 * grid arrays and hands cleared elements back to its pool. Each removal or effect runs between
 * beginWork and endWork, and only when count_working falls back to zero are the columns flagged in
 * isMissing_i refilled, so the board never refills in the middle of a chain. exchangeElementPos
 * records a swapped special pair, and useSkill later fires the two together.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 消除流程：消除、特效、障碍物、任务、提示、死局判断、道具
/// </summary>
public class CalProcedure : MonoBehaviour
{
    /// <summary>
    /// Optional; when it is set, removeElement has it produce a flying piece from each cleared
    /// normal element whose lowercased tag is a task key, over time_fly seconds.
    /// </summary>
    public JewelFuntion jewelFuntion;

    [HideInInspector]
    public bool isTurningFive = true;
    [HideInInspector]
    public bool isHengXiao;
    [HideInInspector]
    public bool isEarthUping;

    /// <summary>
    /// Elements of the hint found by calculateUnableRemove: the swappable pair plus the cells they
    /// line up with.
    /// </summary>
    [HideInInspector]
    public List<CalSelf> promptFacilitys = new List<CalSelf>();

    CalScore calS = CalScore.GetInstance;
    CalData calD = CalData.GetInstance;
    SpecialDataInfo spdi = SpecialDataInfo.GetInstance;
    CSVDataInfo cDI = CSVDataInfo.GetInstance;
    LoadMaterilsIndex lmi = LoadMaterilsIndex.GetInstance;

    CalControl calControl;

    //正在进行的消除、特效个数
    int count_working;

    /// <summary>
    /// Delays in seconds. time_remove is how long a removal holds the work count, time_fire is the
    /// pause before an effect hits and between chained fires, and time_fly is passed to
    /// jewelFuntion.
    /// </summary>
    float time_remove = 0.2f;
    float time_fire = 0.1f;
    float time_fly = 0.5f;

    /// <summary>
    /// Highest j that holds an earth element, or -1 when there is none; countEarth rebuilds it.
    /// </summary>
    int earth_top = -1;

    //交换时等待触发的两个特效
    ExchangeState exchangeState;
    /// <summary>
    /// Set by exchangeElementPos and read once by useSkill, which clears exchangeState so the pair
    /// fires a single time.
    /// </summary>
    ParameterVector2 exchange_a;
    ParameterVector2 exchange_b;

    /// <summary>
    /// calControl is assigned only here, so every other method depends on this having run. It also
    /// clears the work count, earth level, pending exchange and hint for the new level.
    /// </summary>
    public void inIt()
    {
        calControl = calS.calControl;

        count_working = 0;
        isTurningFive = true;
        isHengXiao = false;
        isEarthUping = false;
        earth_top = -1;
        exchangeState = ExchangeState.NULL;
        promptFacilitys.Clear();

        calControl.pool.inIt_B_G_J_T_W_F();
    }

    #region 消除
    /// <summary>
    /// Clears one match: index_M_N lists the matched cells, (m,n) is where a new special may be
    /// placed, and score is the amount added. Obstacles beside the match take one hit each, and the
    /// work count is then held for time_remove.
    /// </summary>
    public void removeWays(List<ParameterVector2> index_M_N, int m, int n, int score)
    {
        // Repeated cells are dropped, as judged by List.Contains, so count is the number of
        // distinct cells and no cell is handled twice.
        List<ParameterVector2> list = new List<ParameterVector2>();
        for (int k = 0; k < index_M_N.Count; k++)
        {
            if (!list.Contains(index_M_N[k]))
            {
                list.Add(index_M_N[k]);
            }
        }

        // The tag comes from the element at (m,n), or from the first listed cell if (m,n) is
        // already empty. If neither holds an element, nothing is removed, scored or counted.
        CalSelf center = calControl.elements_self[m, n];
        if (center == null && calControl.elements_self[list[0].x, list[0].y] != null)
        {
            center = calControl.elements_self[list[0].x, list[0].y];
        }
        if (center == null)
        {
            return;
        }
        string tag_ = center.tag;
        int count = list.Count;

        // beginWork comes before any removal, so endWork calls from effects this match sets off
        // cannot reach zero and refill early; waitRemove releases the hold.
        beginWork();

        if (calS.isFindTarget)
        {
            calControl.findTarget.toAddTask(calControl.elementPos[m, n], tag_, count, 1);
        }

        // isHit marks cells already dealt with, first the matched cells and then each neighbour as
        // it is hit, so an obstacle touching two matched cells takes one hit, not two.
        bool[,] isHit = new bool[calControl.M, calControl.N];
        for (int k = 0; k < count; k++)
        {
            isHit[list[k].x, list[k].y] = true;
        }

        for (int k = 0; k < count; k++)
        {
            int x = list[k].x;
            int y = list[k].y;
            CalSelf cs = calControl.elements_self[x, y];
            if (cs == null)
            {
                continue;
            }

            // A frozen element only loses its ice and stays in place; a password door inside the
            // match is hit instead of removed.
            if (calControl.mapObsInfo.elementFrozens[x, y] != null)
            {
                breakFrozen(x, y);
            }
            else if (cs.effect == Effect.PassWordDoor)
            {
                hitObstacle(x, y);
            }
            else
            {
                removeElement(x, y, true);
            }
        }

        #region 旁边的障碍物
        for (int k = 0; k < count; k++)
        {
            // d picks the neighbour: 0 is x-1, 1 is x+1, 2 is y-1 and 3 is y+1.
            for (int d = 0; d < 4; d++)
            {
                int x = list[k].x + (d == 0 ? -1 : (d == 1 ? 1 : 0));
                int y = list[k].y + (d == 2 ? -1 : (d == 3 ? 1 : 0));
                if (x < 0 || x >= calControl.M || y < calControl.start_N || y >= calControl.N || isHit[x, y])
                {
                    continue;
                }

                CalSelf cs = calControl.elements_self[x, y];
                // Only active obstacle cells without element ice take side damage; plain elements
                // next to the match are left alone.
                if (cs == null || !calControl.isActives[x, y] || !calControl.isObstacles[x, y]
                    || calControl.mapObsInfo.elementFrozens[x, y] != null)
                {
                    continue;
                }
                // A password door is hit from the side only by a match of its own tag.
                if (cs.effect == Effect.PassWordDoor && !cs.CompareTag(tag_))
                {
                    continue;
                }

                isHit[x, y] = true;
                hitObstacle(x, y);
            }
        }
        #endregion

        // A match of four or more normal elements places a new element at (m,n). calD.getType
        // chooses it from the count, the tag and the isHengXiao and isTurningFive flags.
        if (count >= 4 && spdi.normalElements.Contains(tag_))
        {
            changeState(m, n, calD.getType(count, tag_, isHengXiao, isTurningFive));
        }

        addScore(score);

        StartCoroutine(waitRemove());
    }

    /// <summary>
    /// Keeps the work count raised for time_remove seconds so the refill waits for the removal.
    /// </summary>
    IEnumerator waitRemove()
    {
        yield return new WaitForSeconds(time_remove);
        endWork();
    }

    /// <summary>
    /// Starting any work also stops the hint that is showing.
    /// </summary>
    void beginWork()
    {
        count_working++;
        calControl.stopPrompting();
    }

    /// <summary>
    /// Only the call that brings the count to zero goes on. It resets a negative count to zero and
    /// refills each column flagged by setMissing, clearing the flag before the refill.
    /// </summary>
    void endWork()
    {
        count_working--;
        if (count_working > 0)
        {
            return;
        }
        count_working = 0;

        for (int i = 0; i < calControl.M; i++)
        {
            if (calControl.isMissing_i[i])
            {
                calControl.isMissing_i[i] = false;
                calControl.refreshElemet_i_2(i);
            }
        }
    }

    /// <summary>
    /// Flags column i for refill at the next idle endWork and sets isLinking_Remove, which
    /// inputFuntion and waitOneMoveOver both wait on.
    /// </summary>
    void setMissing(int i)
    {
        calControl.isMissing_i[i] = true;
        calControl.isLinking_Remove = true;
    }

    /// <summary>
    /// 消除一个元素，特效元素接着触发
    /// </summary>
    void removeElement(int i, int j, bool isFire)
    {
        CalSelf cs = calControl.elements_self[i, j];
        if (cs == null)
        {
            return;
        }

        // Tag and effect are read before the element goes back to the pool, because fire needs
        // them after the object has left the grid.
        string tag_ = cs.tag;
        Effect effect_ = cs.effect;

        // A normal element whose lowercased tag is a task key sends a flying piece; a removed bomb
        // adds one to the zhadan task below.
        if (jewelFuntion != null && spdi.normalElements.Contains(tag_) && calS.taskHashNew.ContainsKey(tag_.ToLower()))
        {
            jewelFuntion.produce(calControl.elementPos[i, j], tag_, time_fly);
        }

        releaseElement(cs);
        if (cs.eff_boomG != null)
        {
            calS.HashAdd(calS.taskHashNew, calS.key_zhadan);
        }

        // Ice under the cell takes one hit with every removal, as hitIce describes.
        hitIce(i, j);

        calControl.elements_self[i, j] = null;
        calControl.pool.inIt(cs);
        setMissing(i);

        // fireTwo passes isFire false, so the swapped pair is removed without each element firing
        // on its own.
        if (isFire && isSpecial(effect_))
        {
            StartCoroutine(fire(i, j, effect_, tag_));
        }
    }

    /// <summary>
    /// 炸弹、自变元素离开列表
    /// </summary>
    void releaseElement(CalSelf cs)
    {
        // Keeps the bomb and self-changing lists in step with the grid: a bomb leaves prozhadan's
        // list and lowers curCount, and a self-changing element leaves changeSelf_List.
        if (cs.eff_boomG != null)
        {
            calControl.prozhadan.zhaDan_Scripts.Remove(cs.eff_boomG.GetComponent<ZhaDan>());
            calControl.prozhadan.curCount--;
        }
        if (cs.eff_changeG != null)
        {
            calControl.controlChangeSelf.changeSelf_List.Remove(cs.GetComponent<SelfChange>());
        }
    }

    bool isSpecial(Effect e)
    {
        // These four effects fire when removed; any other effect, obstacles included, is only
        // cleared.
        return e == Effect.ReMoveElementH || e == Effect.ReMoveElementV || e == Effect.ExplodeElement || e == Effect.RemoveOnekindElement;
    }

    /// <summary>
    /// 特效直接打到的格子
    /// </summary>
    bool hitCell(int i, int j)
    {
        // The result feeds hitCells' score count. Cells off the board, inactive cells and elements
        // with tags in spdi.boy return false; an empty cell counts only if it had ice.
        if (i < 0 || i >= calControl.M || j < calControl.start_N || j >= calControl.N || !calControl.isActives[i, j])
        {
            return false;
        }

        if (calControl.mapObsInfo.elementFrozens[i, j] != null)
        {
            breakFrozen(i, j);
            return true;
        }

        CalSelf cs = calControl.elements_self[i, j];
        if (cs == null)
        {
            return hitIce(i, j);
        }

        // Obstacles and spetTag elements go through hitObstacle, which returns false for effects
        // it does not handle.
        if (calControl.isObstacles[i, j] || spdi.spetTag.Contains(cs.tag))
        {
            return hitObstacle(i, j);
        }

        if (spdi.boy.Contains(cs.tag))
        {
            return false;
        }

        removeElement(i, j, true);
        return true;
    }

    /// <summary>
    /// 木箱、泥土、病毒、密码门
    /// </summary>
    bool hitObstacle(int i, int j)
    {
        // Returns true when the cell's obstacle took damage; an effect not handled below returns
        // false.
        CalSelf cs = calControl.elements_self[i, j];
        if (cs == null)
        {
            return false;
        }

        Vector3 pos = calControl.elementPos[i, j];

        // Earth is recognised by name, not by effect. It is cleared, its cell freed and counted
        // toward the earth task, and checkEarthCount may then raise the board.
        if (cs.name == calS.key_earth)
        {
            destoryElemet(i, j, null);
            calControl.isObstacles[i, j] = false;
            setMissing(i);
            calControl.soundControl.playObs();
            calS.HashAdd(calS.taskHashNew, calS.key_earth);
            checkEarthCount();
            return true;
        }

        switch (cs.effect)
        {
            // A crate loses a layer by being replaced: WoodenCrated3 becomes the wood_index_2
            // element and WoodenCrated2 the wood_index_1 element. The cell stays an obstacle.
            case Effect.WoodenCrated3:
            case Effect.WoodenCrated2:
                int index_ = cs.effect == Effect.WoodenCrated3 ? spdi.wood_index_2 : spdi.wood_index_1;
                destoryElemet(i, j, null);
                calControl.getElementForIndex(i, j, index_, pos, 0);
                calControl.soundControl.playObs();
                return true;
            // Only the last layer frees the cell: the obstacle flag is cleared and the column is
            // flagged for refill.
            case Effect.WoodenCrated1:
                destoryElemet(i, j, null);
                calControl.isObstacles[i, j] = false;
                setMissing(i);
                calControl.soundControl.playObs();
                return true;
            // Clearing isCheckToExtend stops waitOneMoveOver from spreading viruses after a move
            // that destroyed one.
            case Effect.Viruses:
                destoryElemet(i, j, null);
                calControl.virusesC.removeViruses_ij(i, j);
                calControl.isCheckToExtend = false;
                setMissing(i);
                return true;
            // The door's own code decides what a hit does, and the hit always counts.
            case Effect.PassWordDoor:
                calControl.passWordDoor.clearUpPassWordDoor(i, j);
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false when the cell has no map ice; otherwise every hit counts one toward the
    /// bingkuai task, including the hit that removes the ice.
    /// </summary>
    bool hitIce(int i, int j)
    {
        GameObject ice = calControl.mapObsInfo.mapFrozens[i, j];
        if (ice == null)
        {
            return false;
        }

        calControl.soundControl.playMapFrozen();

        //每层冰都算一个（boss 加一层时任务也加一）
        calS.HashAdd(calS.taskHashNew, calS.key_bingkuai);
        ObstacleType o = ice.GetComponent<ObstacleType>();
        // A hit above FROZEN1 lowers frozenCount by one and shows map_Fro_index_1 if that reaches
        // FROZEN1, otherwise map_Fro_index_2; a hit at FROZEN1 removes the ice and pools it.
        if (o.frozenCount > FrozenCountType.FROZEN1)
        {
            o.frozenCount--;
            ice.transform.Find("element").renderer.material = calControl.pool.resourcesMats[o.frozenCount == FrozenCountType.FROZEN1 ? lmi.map_Fro_index_1 : lmi.map_Fro_index_2];
            return true;
        }

        calControl.mapObsInfo.mapFrozens[i, j] = null;
        calControl.pool.inIt_Obs(ice);
        return true;
    }

    /// <summary>
    /// The element under the ice stays; only the overlay is pooled and the cell stops being an
    /// obstacle, so no column is flagged for refill.
    /// </summary>
    void breakFrozen(int i, int j)
    {
        calControl.pool.inIt_Obs(calControl.mapObsInfo.elementFrozens[i, j]);
        calControl.mapObsInfo.elementFrozens[i, j] = null;
        calControl.isObstacles[i, j] = false;
        calControl.soundControl.playObs();
    }

    /// <summary>
    /// Clears a cell without flagging its column, so callers either call setMissing or put a new
    /// element there. eff, if given, is spawned 2 units along -z from the cell's position.
    /// </summary>
    public void destoryElemet(int i, int j, GameObject eff)
    {
        if (eff != null)
        {
            Instantiate(eff, calControl.elementPos[i, j] - Vector3.forward * 2f, eff.transform.rotation);
        }

        CalSelf cs = calControl.elements_self[i, j];
        if (cs == null)
        {
            return;
        }

        releaseElement(cs);
        calControl.elements_self[i, j] = null;
        calControl.pool.inIt(cs);
    }

    public void addScore(int score)
    {
        calS.addScore(score);
    }

    /// <summary>
    /// Scores by cells hit and chain length: the entry at count gives singlescore and the entry at
    /// count_link - 1 gives multiple, both indexes clamped to the table. Hitting 5 cells with
    /// count_link 3 gives RemoveScores[5].singlescore times RemoveScores[2].multiple, cut to an
    /// int.
    /// </summary>
    int getScore(int count)
    {
        int count_index = Mathf.Clamp(count, 0, cDI.RemoveScores.Count - 1);
        int cl_ = Mathf.Clamp(calControl.count_link - 1, 0, cDI.RemoveScores.Count - 1);
        return (int)(cDI.RemoveScores[count_index].singlescore * cDI.RemoveScores[cl_].multiple);
    }

    /// <summary>
    /// 生成元素（横竖、炸弹、宝石等）
    /// </summary>
    public void changeState(int i, int j, int code)
    {
        calControl.getElementForIndex(i, j, code, calControl.elementPos[i, j], 0);
    }

    /// <summary>
    /// Applies one boss code to a cell. Map ice codes add ice, or one more layer while below
    /// FROZEN3; element ice codes apply only where there is none; any other code replaces the
    /// element.
    /// </summary>
    public void changeStateBoss(int i, int j, int code)
    {
        Vector3 pos = calControl.elementPos[i, j];

        if (code >= spdi.map_Fro_index_1 && code <= spdi.map_Fro_index_3)
        {
            GameObject ice = calControl.mapObsInfo.mapFrozens[i, j];
            if (ice == null)
            {
                calControl.getElementForIndex(i, j, code, pos, 0);
            }
            else if (ice.GetComponent<ObstacleType>().frozenCount < FrozenCountType.FROZEN3)
            {
                //已有冰块：加一层
                ice.GetComponent<ObstacleType>().frozenCount++;
                ice.transform.Find("element").renderer.material = calControl.pool.resourcesMats[lmi.map_Fro_index_2];
            }
            return;
        }

        if (code >= spdi.element_Fro_index_1 && code <= spdi.element_Fro_index_3)
        {
            if (calControl.mapObsInfo.elementFrozens[i, j] == null)
            {
                calControl.getElementForIndex(i, j, code, pos, 0);
            }
            return;
        }

        destoryElemet(i, j, null);
        calControl.getElementForIndex(i, j, code, pos, 0);
    }
    #endregion

    #region 特效
    /// <summary>
    /// setRemoveElement, setExplodeElement and setRemoveOneKindElement all run fireAt, so the
    /// element's own effect decides what fires.
    /// </summary>
    public IEnumerator setRemoveElement(int i, int j)
    {
        yield return StartCoroutine(fireAt(i, j));
    }

    public IEnumerator setExplodeElement(int i, int j)
    {
        yield return StartCoroutine(fireAt(i, j));
    }

    public IEnumerator setRemoveOneKindElement(int i, int j)
    {
        yield return StartCoroutine(fireAt(i, j));
    }

    /// <summary>
    /// Does nothing unless the cell holds a special. Otherwise it removes the element with firing
    /// and holds the work count for time_remove so the refill waits.
    /// </summary>
    IEnumerator fireAt(int i, int j)
    {
        CalSelf cs = calControl.elements_self[i, j];
        if (cs == null || !isSpecial(cs.effect))
        {
            yield break;
        }

        beginWork();
        removeElement(i, j, true);
        yield return new WaitForSeconds(time_remove);
        endWork();
    }

    /// <summary>
    /// If (i,j) is one half of the pair recorded by exchangeElementPos, the other half becomes
    /// (k,l), and the recorded state is used when type is NULL. The record is then cleared. Without
    /// a pair, a special fires alone and an ordinary element goes to judgeRemoveElementAll.
    /// </summary>
    public void useSkill(int i, int j, int type)
    {
        CalSelf cs = calControl.elements_self[i, j];
        if (cs == null)
        {
            return;
        }
        cs.name = "pool";

        // type is cast straight to ExchangeState, so its values follow that enum's numbering.
        ExchangeState state_ = (ExchangeState)type;
        int k = i, l = j;
        if (exchangeState != ExchangeState.NULL && ((exchange_a.x == i && exchange_a.y == j) || (exchange_b.x == i && exchange_b.y == j)))
        {
            ParameterVector2 other = (exchange_a.x == i && exchange_a.y == j) ? exchange_b : exchange_a;
            k = other.x;
            l = other.y;
            if (state_ == ExchangeState.NULL)
            {
                state_ = exchangeState;
            }
            exchangeState = ExchangeState.NULL;
        }

        if (calControl.elements_self[k, l] != null)
        {
            calControl.elements_self[k, l].name = "pool";
        }

        // The pair fires together only when a state remains and the partner is a different cell.
        if (state_ != ExchangeState.NULL && (k != i || l != j))
        {
            StartCoroutine(fireTwo(i, j, k, l, state_));
        }
        else if (isSpecial(cs.effect))
        {
            StartCoroutine(fireAt(i, j));
        }
        else
        {
            calControl.judgeRemoveElementAll(i, j);
        }
    }

    /// <summary>
    /// 特效触发，元素已经从(i,j)消除
    /// </summary>
    IEnumerator fire(int i, int j, Effect effect_, string tag_)
    {
        // beginWork runs at once, since StartCoroutine executes up to the first yield, so the work
        // count also covers the time_fire delay.
        beginWork();
        yield return new WaitForSeconds(time_fire);

        bool[,] cells = new bool[calControl.M, calControl.N];
        // H marks every i along row j, V every j in column i, and Explode the 3x3 square around
        // (i,j). RemoveOnekindElement marks every element with the most common of the six tags.
        switch (effect_)
        {
            case Effect.ReMoveElementH:
                calControl.soundControl.play_HV();
                checkMiss(ExchangeState.H, i, j);
                setRow(cells, j);
                break;
            case Effect.ReMoveElementV:
                calControl.soundControl.play_HV();
                checkMiss(ExchangeState.V, i, j);
                setColumn(cells, i);
                break;
            case Effect.ExplodeElement:
                calControl.soundControl.playExp();
                checkMiss(ExchangeState.EXP, i, j);
                setSquare(cells, i, j, 1);
                break;
            case Effect.RemoveOnekindElement:
                calControl.soundControl.playOneKind();
                setOneKind(cells, i, j, getMostTag());
                break;
        }
        // The own cell already took its hit in removeElement, ice included, so it is unmarked to
        // avoid a second hit.
        cells[i, j] = false;

        hitCells(cells);

        yield return new WaitForSeconds(time_remove);
        endWork();
    }

    /// <summary>
    /// 两个特效交换
    /// </summary>
    IEnumerator fireTwo(int i, int j, int k, int l, ExchangeState state_)
    {
        beginWork();

        CalSelf a = calControl.elements_self[i, j];
        CalSelf b = calControl.elements_self[k, l];
        // The tag comes from the non-jewel side: if a is a jewel or missing, b's tag is used, so a
        // jewel swapped with a plain element takes that element's tag.
        string tag_ = (a != null && a.effect != Effect.RemoveOnekindElement) ? a.tag : (b != null ? b.tag : string.Empty);

        checkMiss(state_, i, j);
        // Both swapped elements are removed without firing, so only the combined pattern below
        // takes effect.
        removeElement(i, j, false);
        removeElement(k, l, false);

        yield return new WaitForSeconds(time_fire);

        bool[,] cells = new bool[calControl.M, calControl.N];
        switch (state_)
        {
            // HVHV marks a cross through (i,j), HVEXP three rows j-1..j+1 and three columns
            // i-1..i+1, and EXPEXP a 5x5 square. REMOVEREMOVE marks a square of radius M+N, which
            // covers every cell.
            case ExchangeState.HVHV:
                calControl.soundControl.play_HV();
                setRow(cells, j);
                setColumn(cells, i);
                break;
            case ExchangeState.HVEXP:
                calControl.soundControl.playExp_HV();
                for (int d = -1; d < 2; d++)
                {
                    setRow(cells, j + d);
                    setColumn(cells, i + d);
                }
                break;
            case ExchangeState.EXPEXP:
                calControl.soundControl.playExp_Exp();
                setSquare(cells, i, j, 2);
                break;
            case ExchangeState.REMOVEREMOVE:
                calControl.soundControl.playOneKindOneKind();
                setSquare(cells, i, j, calControl.M + calControl.N);
                break;
            case ExchangeState.REMOVE:
                calControl.soundControl.playOneKind();
                setOneKind(cells, i, j, tag_);
                break;
            // HVREMOVE and EXPREMOVE work through changeOneKind and leave cells unmarked, so
            // hitCells adds no score for them here.
            case ExchangeState.HVREMOVE:
                calControl.soundControl.playOneKind_HV();
                yield return StartCoroutine(changeOneKind(tag_, false));
                break;
            case ExchangeState.EXPREMOVE:
                calControl.soundControl.playExp_OneKind();
                yield return StartCoroutine(changeOneKind(tag_, true));
                break;
        }

        hitCells(cells);

        yield return new WaitForSeconds(time_remove);
        endWork();
    }

    /// <summary>
    /// 一种颜色全部变为横竖或炸弹，再逐个触发
    /// </summary>
    IEnumerator changeOneKind(string tag_, bool isExp)
    {
        // Collects every active, non-obstacle element with the tag; specials already on the board
        // are collected unchanged. After time_remove each collected cell fires in turn, time_fire
        // apart.
        List<ParameterVector2> list = new List<ParameterVector2>();
        for (int i = 0; i < calControl.M; i++)
        {
            for (int j = calControl.start_N; j < calControl.N; j++)
            {
                CalSelf cs = calControl.elements_self[i, j];
                if (cs == null || !calControl.isActives[i, j] || calControl.isObstacles[i, j] || !cs.CompareTag(tag_))
                {
                    continue;
                }

                if (cs.effect == Effect.Defualt)
                {
                    // Plain elements become a bomb through getType(5, ..., true) or a stripe
                    // through getType(4, ...), whose direction flag is random with chance 1 in 2.
                    // These are the same calls the tools use.
                    int type = isExp ? calD.getType(5, tag_, false, true) : calD.getType(4, tag_, Random.Range(0, 2) == 0, false);
                    destoryElemet(i, j, null);
                    changeState(i, j, type);
                }
                list.Add(new ParameterVector2(i, j));
            }
        }

        yield return new WaitForSeconds(time_remove);

        for (int k = 0; k < list.Count; k++)
        {
            // fireAt rereads the cell, so a cell emptied by an earlier fire in this loop is
            // skipped.
            StartCoroutine(fireAt(list[k].x, list[k].y));
            yield return new WaitForSeconds(time_fire);
        }
    }

    /// <summary>
    /// Hits every marked cell from start_N up and scores once, by the number of successful hits,
    /// through getScore.
    /// </summary>
    void hitCells(bool[,] cells)
    {
        int count = 0;
        for (int i = 0; i < calControl.M; i++)
        {
            for (int j = calControl.start_N; j < calControl.N; j++)
            {
                if (cells[i, j] && hitCell(i, j))
                {
                    count++;
                }
            }
        }

        if (count > 0)
        {
            addScore(getScore(count));
        }
    }

    /// <summary>
    /// Rows outside start_N..N-1 are ignored, so HVEXP can pass j-1 and j+1 at the edges.
    /// </summary>
    void setRow(bool[,] cells, int j)
    {
        if (j < calControl.start_N || j >= calControl.N)
        {
            return;
        }
        for (int i = 0; i < calControl.M; i++)
        {
            cells[i, j] = true;
        }
    }

    /// <summary>
    /// Columns outside 0..M-1 are ignored, for the same edge case.
    /// </summary>
    void setColumn(bool[,] cells, int i)
    {
        if (i < 0 || i >= calControl.M)
        {
            return;
        }
        for (int j = calControl.start_N; j < calControl.N; j++)
        {
            cells[i, j] = true;
        }
    }

    /// <summary>
    /// The square is clipped to the board: r = 1 marks up to 3x3 and r = 2 up to 5x5.
    /// </summary>
    void setSquare(bool[,] cells, int i, int j, int r)
    {
        for (int x = i - r; x <= i + r; x++)
        {
            for (int y = j - r; y <= j + r; y++)
            {
                if (x >= 0 && x < calControl.M && y >= calControl.start_N && y < calControl.N)
                {
                    cells[x, y] = true;
                }
            }
        }
    }

    /// <summary>
    /// Marks every element with the tag, active or not, since hitCell skips inactive cells later.
    /// The count is reported to findTarget when that mode is on.
    /// </summary>
    void setOneKind(bool[,] cells, int i, int j, string tag_)
    {
        int count = 0;
        for (int x = 0; x < calControl.M; x++)
        {
            for (int y = calControl.start_N; y < calControl.N; y++)
            {
                if (calControl.elements_self[x, y] != null && calControl.elements_self[x, y].CompareTag(tag_))
                {
                    cells[x, y] = true;
                    count++;
                }
            }
        }

        if (calS.isFindTarget)
        {
            calControl.findTarget.toAddTask(calControl.elementPos[i, j], tag_, count, 1);
        }
    }

    /// <summary>
    /// Counts elements for the tags at elements_6_tag[1..6]; index 0 is never used. Only a strictly
    /// larger count replaces the best, so ties keep the lower index: counts 4, 7, 7 for indexes 1
    /// to 3 pick index 2. An empty board gives index 1's tag.
    /// </summary>
    string getMostTag()
    {
        int[] counts = new int[7];
        for (int x = 0; x < calControl.M; x++)
        {
            for (int y = calControl.start_N; y < calControl.N; y++)
            {
                for (int k = 1; k < 7; k++)
                {
                    if (calControl.elements_self[x, y] != null && calControl.elements_self[x, y].CompareTag(spdi.elements_6_tag[k]))
                    {
                        counts[k]++;
                    }
                }
            }
        }

        int most = 1;
        for (int k = 2; k < 7; k++)
        {
            if (counts[k] > counts[most])
            {
                most = k;
            }
        }
        return spdi.elements_6_tag[most];
    }

    void checkMiss(ExchangeState state_, int i, int j)
    {
        if (calS.isFindTarget)
        {
            calControl.findTarget.checkMiss(state_, i, j);
        }
    }

    /// <summary>
    /// True when no removal or effect holds the work count; inputFuntion and waitOneMoveOver both
    /// wait for this.
    /// </summary>
    public bool judgeIsOver()
    {
        return count_working <= 0;
    }

    /// <summary>
    /// 是否还有特效元素
    /// </summary>
    public bool judgeRemoveSpet()
    {
        // Returns on the first active special found from start_N up.
        for (int i = 0; i < calControl.M; i++)
        {
            for (int j = calControl.start_N; j < calControl.N; j++)
            {
                if (calControl.elements_self[i, j] != null && calControl.isActives[i, j] && isSpecial(calControl.elements_self[i, j].effect))
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region 交换
    /// <summary>
    /// 两个相邻元素交换时的特效组合
    /// </summary>
    public ExchangeState getExchangeState(int i, int j, int k, int l)
    {
        // Returns NULL unless both cells hold elements and are adjacent. A jewel takes precedence:
        // with a jewel it gives REMOVEREMOVE, with a stripe HVREMOVE, with a bomb EXPREMOVE, with
        // a plain normal element REMOVE, and otherwise NULL. Without a jewel, stripe and bomb
        // pairs give HVHV, HVEXP or EXPEXP, and a special with a plain element gives NULL and is
        // swapped as usual.
        CalSelf a = calControl.elements_self[i, j];
        CalSelf b = calControl.elements_self[k, l];
        if (a == null || b == null || Mathf.Abs(i - k) + Mathf.Abs(j - l) != 1)
        {
            return ExchangeState.NULL;
        }

        bool isJewel_a = a.effect == Effect.RemoveOnekindElement;
        bool isJewel_b = b.effect == Effect.RemoveOnekindElement;
        bool isHV_a = a.effect == Effect.ReMoveElementH || a.effect == Effect.ReMoveElementV;
        bool isHV_b = b.effect == Effect.ReMoveElementH || b.effect == Effect.ReMoveElementV;
        bool isExp_a = a.effect == Effect.ExplodeElement;
        bool isExp_b = b.effect == Effect.ExplodeElement;

        if (isJewel_a && isJewel_b)
        {
            return ExchangeState.REMOVEREMOVE;
        }
        if (isJewel_a || isJewel_b)
        {
            CalSelf other = isJewel_a ? b : a;
            if (other.effect == Effect.ReMoveElementH || other.effect == Effect.ReMoveElementV)
            {
                return ExchangeState.HVREMOVE;
            }
            if (other.effect == Effect.ExplodeElement)
            {
                return ExchangeState.EXPREMOVE;
            }
            if (other.effect == Effect.Defualt && spdi.normalElements.Contains(other.tag))
            {
                return ExchangeState.REMOVE;
            }
            return ExchangeState.NULL;
        }
        if (isHV_a && isHV_b)
        {
            return ExchangeState.HVHV;
        }
        if ((isHV_a && isExp_b) || (isExp_a && isHV_b))
        {
            return ExchangeState.HVEXP;
        }
        if (isExp_a && isExp_b)
        {
            return ExchangeState.EXPEXP;
        }
        return ExchangeState.NULL;
    }

    /// <summary>
    /// 交换两个元素的位置（交换道具和特效交换），两个相邻特效到位后一起触发
    /// </summary>
    public void exchangeElementPos(ParameterVector2 a, ParameterVector2 b, float t)
    {
        if (calControl.elements_self[a.x, a.y] == null || calControl.elements_self[b.x, b.y] == null)
        {
            return;
        }

        // The state is read before the swap, but it depends only on the two effects, so the order
        // does not change it.
        ExchangeState state_ = getExchangeState(a.x, a.y, b.x, b.y);

        calControl.swapGameObject(ref calControl.elements_self[a.x, a.y], ref calControl.elements_self[b.x, b.y]);

        CalSelf cs_a = calControl.elements_self[a.x, a.y];
        CalSelf cs_b = calControl.elements_self[b.x, b.y];

        // A special pair is recorded for useSkill, and its two elements get fixed names that
        // useSkill later replaces with "pool". isLinking_Remove is set, which blocks inputFuntion
        // while it holds.
        if (state_ != ExchangeState.NULL)
        {
            exchangeState = state_;
            exchange_a = a;
            exchange_b = b;
            cs_a.name = "234";
            cs_b.name = "345";
            calControl.isLinking_Remove = true;
        }

        cs_a.moveTo(calControl.elementPos[a.x, a.y], t, a.x, a.y);
        cs_b.moveTo(calControl.elementPos[b.x, b.y], t, b.x, b.y);
    }
    #endregion

    #region 提示、死局
    /// <summary>
    /// 没有可以消除的交换时返回true，否则把一种交换放进提示
    /// </summary>
    public bool calculateUnableRemove()
    {
        // Each cell is checked only against i+1 and j+1, which covers every adjacent pair once.
        // The first movable pair without a wall that would match ends the search, and the hint
        // list is replaced only while no hint is showing.
        List<CalSelf> list = new List<CalSelf>();
        for (int i = 0; i < calControl.M; i++)
        {
            for (int j = calControl.start_N; j < calControl.N; j++)
            {
                if (!canExchange(i, j))
                {
                    continue;
                }

                if ((i + 1 < calControl.M && canExchange(i + 1, j) && !calControl.isWallBetween(i, j, i + 1, j) && judgeExchange(i, j, i + 1, j, list))
                    || (j + 1 < calControl.N && canExchange(i, j + 1) && !calControl.isWallBetween(i, j, i, j + 1) && judgeExchange(i, j, i, j + 1, list)))
                {
                    if (!calControl.isPrompting)
                    {
                        promptFacilitys.Clear();
                        promptFacilitys.AddRange(list);
                    }
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// A cell is movable when it is present, active, not an obstacle and not a spetTag element.
    /// </summary>
    public bool canExchange(int i, int j)
    {
        return calControl.elements_self[i, j] != null && calControl.isActives[i, j] && !calControl.isObstacles[i, j]
            && !spdi.spetTag.Contains(calControl.elements_self[i, j].tag);
    }

    /// <summary>
    /// A pair counts if its two specials combine, or if a moved to (k,l) or b moved to (i,j) lines
    /// up; list then holds the lined-up cells plus the pair.
    /// </summary>
    bool judgeExchange(int i, int j, int k, int l, List<CalSelf> list)
    {
        list.Clear();
        CalSelf a = calControl.elements_self[i, j];
        CalSelf b = calControl.elements_self[k, l];

        if (getExchangeState(i, j, k, l) != ExchangeState.NULL
            || judgeLine(k, l, i, j, a.tag, list) || judgeLine(i, j, k, l, b.tag, list))
        {
            list.Add(a);
            list.Add(b);
            return true;
        }
        return false;
    }

    /// <summary>
    /// (m,n)换成tag_后是否成线，(p,q)是交换过来的位置
    /// </summary>
    bool judgeLine(int m, int n, int p, int q, string tag_, List<CalSelf> list)
    {
        // Walks away from (m,n) in both directions along i and along j, counting same-tag
        // elements. It stops at (p,q), because that cell will hold the other swapped element. Two
        // on one axis make a line of three: with the tag at (5,n) and (6,n), moving it to (4,n)
        // gives h.Count 2.
        if (!spdi.normalElements.Contains(tag_))
        {
            return false;
        }

        List<CalSelf> h = new List<CalSelf>();
        List<CalSelf> v = new List<CalSelf>();
        for (int d = -1; d < 2; d += 2)
        {
            int x = m + d;
            while (x >= 0 && x < calControl.M && !(x == p && n == q) && isSameTag(x, n, tag_))
            {
                h.Add(calControl.elements_self[x, n]);
                x += d;
            }
            int y = n + d;
            while (y >= calControl.start_N && y < calControl.N && !(m == p && y == q) && isSameTag(m, y, tag_))
            {
                v.Add(calControl.elements_self[m, y]);
                y += d;
            }
        }

        // Only an axis with two or more joins the hint, so a single stray neighbour is not
        // highlighted.
        if (h.Count >= 2)
        {
            list.AddRange(h);
        }
        if (v.Count >= 2)
        {
            list.AddRange(v);
        }
        return h.Count >= 2 || v.Count >= 2;
    }

    bool isSameTag(int i, int j, string tag_)
    {
        return calControl.elements_self[i, j] != null && calControl.isActives[i, j] && calControl.elements_self[i, j].CompareTag(tag_);
    }

    /// <summary>
    /// 刷新后界面上是否已经有可以消除的
    /// </summary>
    public bool judgeToDelayTraverse()
    {
        // Looks only forward, from each active normal element to the next two cells along i or
        // along j; the first run of three equal tags returns true.
        for (int i = 0; i < calControl.M; i++)
        {
            for (int j = calControl.start_N; j < calControl.N; j++)
            {
                CalSelf cs = calControl.elements_self[i, j];
                if (cs == null || !calControl.isActives[i, j] || !spdi.normalElements.Contains(cs.tag))
                {
                    continue;
                }

                if ((i + 2 < calControl.M && isSameTag(i + 1, j, cs.tag) && isSameTag(i + 2, j, cs.tag))
                    || (j + 2 < calControl.N && isSameTag(i, j + 1, cs.tag) && isSameTag(i, j + 2, cs.tag)))
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region 泥土
    /// <summary>
    /// Scans from j = 0, not from start_N, so rows below start_N count too. Finds the highest j
    /// holding an element named key_earth, or keeps -1 if there is none.
    /// </summary>
    void countEarth()
    {
        earth_top = -1;
        for (int i = 0; i < calControl.M; i++)
        {
            for (int j = 0; j < calControl.N; j++)
            {
                if (calControl.elements_self[i, j] != null && calControl.elements_self[i, j].name == calS.key_earth && j > earth_top)
                {
                    earth_top = j;
                }
            }
        }
    }

    /// <summary>
    /// 泥土的最高处低于屏幕中间时，界面上升
    /// </summary>
    public void checkEarthCount()
    {
        countEarth();

        if (!calS.isStart || isEarthUping || earth_top < 0 || calControl.start_N <= 0
            || !calS.taskHashNew.ContainsKey(calS.key_earth))
        {
            return;
        }

        int line = calControl.start_N + calControl.standard_N / 2;
        if (earth_top >= line)
        {
            return;
        }

        int n = Mathf.Min(calControl.start_N, line - earth_top);
        // The coroutine is started on calControl, so it belongs to that component rather than this
        // one.
        calControl.StartCoroutine(calControl.setElementUp(n));
    }

    /// <summary>
    /// Only earth landing at or above the current top can change it, so other landings skip the
    /// rescan.
    /// </summary>
    public void setDown(int j, string key)
    {
        if (key == calS.key_earth && j >= earth_top)
        {
            countEarth();
        }
    }

    public void inItEarth()
    {
        isEarthUping = false;
        countEarth();
    }
    #endregion

    #region 道具
    /// <summary>
    /// Turns the element into a stripe of its own tag, with isH passed to calD.getType as the
    /// direction flag. It fires after time_remove, and fireTool keeps the work count raised across
    /// the wait.
    /// </summary>
    public void change_HV_tools(int i, int j, bool isH)
    {
        CalSelf cs = calControl.elements_self[i, j];
        if (cs == null)
        {
            return;
        }

        int type = calD.getType(4, cs.tag, isH, false);
        destoryElemet(i, j, null);
        changeState(i, j, type);
        StartCoroutine(fireTool(i, j));
    }

    IEnumerator fireTool(int i, int j)
    {
        beginWork();
        yield return new WaitForSeconds(time_remove);
        yield return StartCoroutine(fireAt(i, j));
        endWork();
    }

    /// <summary>
    /// This tool and changeExpElement_Tool only replace the element; nothing fires until the new
    /// special is matched or swapped.
    /// </summary>
    public void changeRemOneKindElement_Tool(int i, int j)
    {
        if (calControl.elements_self[i, j] == null)
        {
            return;
        }
        destoryElemet(i, j, null);
        changeState(i, j, spdi.jewel_index);
    }

    public void changeExpElement_Tool(int i, int j)
    {
        CalSelf cs = calControl.elements_self[i, j];
        if (cs == null)
        {
            return;
        }
        int type = calD.getType(5, cs.tag, false, true);
        destoryElemet(i, j, null);
        changeState(i, j, type);
    }

    /// <summary>
    /// Hits one cell as an effect would, with the same work-count hold; nothing is scored, because
    /// hitCells is not used.
    /// </summary>
    public IEnumerator setMissObstacleElement_Tool(int i, int j)
    {
        beginWork();
        hitCell(i, j);
        yield return new WaitForSeconds(time_remove);
        endWork();
    }

    public void setRefreshAgain_Tool()
    {
        StartCoroutine(refreshTool());
    }

    /// <summary>
    /// Checks every 0.1 s until no chain, counted work or movement is left, then starts setRefresh
    /// on calControl.
    /// </summary>
    IEnumerator refreshTool()
    {
        while (calControl.isLinking_Remove || !judgeIsOver() || calControl.judgeIsMoving())
        {
            yield return new WaitForSeconds(0.1f);
        }
        calControl.StartCoroutine(calControl.setRefresh(0));
    }
    #endregion
}
