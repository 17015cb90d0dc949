/*
 * Runs a path task in which a walker piece advances along a fixed chain of board cells, from a
 * start cell to an end cell. Callers first register cells with add, then call initTarget to order
 * them, place the start and end pieces and draw the path. Cleared pieces reported through
 * checkMiss or toAddTask build up steps in count_total, and startMove spends those steps in the
 * moveNext coroutine. The walker stops at a blocked cell, and setObsTask switches the task icon to
 * that blocker. Reaching the end cell requests the result. Board state is read and written through
 * the calControl grids of the shared CalScore singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FindTarget : MonoBehaviour {

    private CalScore calS = CalScore.GetInstance;
    private SpecialDataInfo spdi = SpecialDataInfo.GetInstance;

    /// <summary>
    /// Cells collected by add in any order; initTarget copies them into pis by their index.
    /// </summary>
    private List<PathIndex> path = new List<PathIndex>();

    /// <summary>
    /// Path cells ordered by PathIndex.index: pis[0] is the start cell, pis[length_path - 1] is the
    /// end cell, and the walker stands on pis[index_move].
    /// </summary>
    private PathIndex[] pis;

    /// <summary>
    /// Set once the walker reaches the end; after that judgeIsGo reports no more movement.
    /// </summary>
    [HideInInspector]
    public bool isGetPoint = false;
    /// <summary>
    /// When a caller clears this, the next matching toAddTask advances index_next to the following
    /// tag and sets this back to true.
    /// </summary>
    [HideInInspector]
    public bool isAuto = true;

    /// <summary>
    /// Walker position in pis; it starts at the start cell and only grows.
    /// </summary>
    private int index_move = 0;

    private int length_path = 0;

    /// <summary>
    /// True while the next path cell holds a blocker. checkMiss and toAddTask add nothing then, and
    /// moveNext grants one free step once the blocker is gone.
    /// </summary>
    private bool isObstacle = false;

    public GameObject logo_inf;

    /// <summary>
    /// Index into calS.mt_times_list of the tag currently being collected; it wraps to 0 after the
    /// last entry.
    /// </summary>
    private int index_next = 0;

    /// <summary>
    /// Steps earned but not yet walked. moveNext spends and resets it, and setObsTask zeroes it
    /// when the next cell is blocked.
    /// </summary>
    private int count_total = 0;

    /// <summary>
    /// Needs at least two registered cells whose indexes are exactly 0 to Count - 1, each used
    /// once. A gap leaves a null entry in pis, and an index at or past Count throws.
    /// </summary>
    public void initTarget()
    {
        // With a tag list, the first task slot shows the current tag's sprite. With an empty list
        // any colour counts, and the slot is left as it is.
        if (calS.mt_times_list.Count != 0)
        {
            calS.gameUICtrl.taskAll[0].SetActive(true);
            calS.gameUICtrl.myTask[0].enabled = false;
            calS.gameUICtrl.myTaskSprite[0].spriteName = calS.mt_times_list[index_next].ToLower();
        }

        length_path = path.Count;

        pis = new PathIndex[length_path];

        for (int i = 0;i < length_path;i++)
        {
            pis[path[i].index] = path[i];
        }

        int i0 = pis[0].i;
        int j0 = pis[0].j;

        int i1 = pis[length_path -1].i;
        int j1 = pis[length_path - 1].j;

        Vector3 pos1 = calS.calControl.elementPos[i0, j0];
        Vector3 pos2 = calS.calControl.elementPos[i1, j1];

        // The start and end cells get their own pieces and are marked inactive obstacles. So
        // judgeIsOk never counts them and judgeNextIsObs always reports the end cell as blocked,
        // which is why the movement checks exclude index length_path - 1.
        calS.calControl.elements_self[i0, j0] = calS.calControl.pool.setElements(spdi.find_index_start,pos1);

        calS.calControl.elements_self[i1, j1] = calS.calControl.pool.setElements(spdi.find_index_end, pos2);

        calS.calControl.isActives[i0, j0] = false;
        calS.calControl.isActives[i1, j1] = false;

        calS.calControl.isObstacles[i0, j0] = true;
        calS.calControl.isObstacles[i1, j1] = true;

        calS.calControl.pool.setBGTexture(pos1 + new Vector3(0,0,2), i0, j0);
        calS.calControl.pool.setBGTexture(pos2 + new Vector3(0, 0, 2), i1, j1);

        // Sets the task icon from whatever occupies the first cell after the start, which may be a
        // blocker.
        setObsTask(pis[1].i, pis[1].j);

        setBG();

    }

    /// <summary>
    /// Shifts the end piece 0.2 along z from its grid position, keeping x and y.
    /// </summary>
    public void setEnd()
    {
        int i1 = pis[length_path - 1].i;
        int j1 = pis[length_path - 1].j;

        calS.calControl.elements_self[i1, j1].transform.position = calS.calControl.elementPos[i1, j1] + new Vector3(0, 0, 0.2f);
    }

    /// <summary>
    /// Must be called for every path cell before initTarget; index is the cell's order along the
    /// path.
    /// </summary>
    public void add(int i,int j,int index)
    {
        path.Add(new PathIndex(i,j,index));
    }

    /// <summary>
    /// Turns a special clear centred on (i, j) into walker steps. The helper for the clear type
    /// counts usable cells whose tag matches the current target (or every usable cell when there is
    /// no tag list), and getMovingCount scales that count. For example, an H clear that catches 7
    /// matching cells yields 2 steps. States not listed leave count at 0.
    /// </summary>
    public void checkMiss(ExchangeState es,int i,int j)
    {
        if (isObstacle)
        {
            Debug.Log("is obstacle : special");
            return;
        }

        int count = 0;

        switch (es)
        {
            case ExchangeState.H :
                count = getH(j);
                break;
            case ExchangeState.V:
                count = getV(i);
                break;
            case ExchangeState.EXP:
                count = getExp(i, j);
                break;
            case ExchangeState.HVHV:
                count = getHV(i,j);
                break;
            case ExchangeState.HVEXP:
                count = getHVExp(i, j);
                break;
            case ExchangeState.EXPEXP:
                count = getExpExp(i, j);
                break;
            case ExchangeState.REMOVEREMOVE:
                count = getJewelJewel();
                break;
        }

        // Steps are added and the fly effect launched only while the round has no result. The fly
        // gets an empty tag, so its tint is not changed.
        if (count != 0 && !calS.isWin && !calS.isLose && !calS.isGetResult)
        {
            count_total += count;

            calS.calControl.pool.pullFly().startFly(calS.calControl.elementPos[i, j], string.Empty);
        }

    }

    /// <summary>
    /// Scans every i from 0 to M - 1 at the fixed j, without the start_N check the area helpers
    /// use.
    /// </summary>
    private int getH(int j)
    {
        int count = 0;

        for (int i = 0; i < calS.calControl.M; i++)
        {
            if (!judgeIsOk(i, j)) continue;

            if (judgeIsEveryOne() || calS.calControl.elements_self[i, j].tag == calS.mt_times_list[index_next])
            {
                count++;
            }
        }
        return getMovingCount(count);
    }

    /// <summary>
    /// Scans every j from 0 to N - 1 at the fixed i, including any j below start_N.
    /// </summary>
    private int getV(int i)
    {
        int count = 0;
        for (int j = 0; j < calS.calControl.N; j++)
        {
            if (!judgeIsOk(i, j)) continue;

            if (judgeIsEveryOne() || calS.calControl.elements_self[i, j].tag == calS.mt_times_list[index_next])
            {
                count++;
            }
        }
        return getMovingCount(count);
    }

    /// <summary>
    /// Checks the eight neighbours of (i, j), skipping the centre and anything outside 0..M-1 or
    /// start_N..N-1.
    /// </summary>
    private int getExp(int i, int j)
    {
        int count = 0;

        int M = calS.calControl.M, N = calS.calControl.N;

        for (int di = -1; di < 2; di++)
        {
            for (int dj = -1; dj < 2; dj++)
            {
                if (di == 0 && dj == 0) continue;

                if (i + di >= 0 && i + di < M && j + dj >= calS.calControl.start_N && j + dj < N && judgeIsOk(i + di, j + dj))
                {
                    if (judgeIsEveryOne() || calS.calControl.elements_self[i + di, j + dj].tag == calS.mt_times_list[index_next])
                    {
                        count++;
                    }
                }
            }
        }

        return getMovingCount(count);
    }

    /// <summary>
    /// Counts the whole line through p along j and the whole line through r along i, with each arm
    /// reaching outward by m. The centre is examined only on the r + m branch at m = 0, so it is
    /// counted once.
    /// </summary>
    private int getHV(int p, int r)
    {
        int count = 0;

        // The loop runs while m is below any of the listed bounds, so m grows far enough for every
        // arm to reach the board edge; the per-arm checks skip offsets past it.
        for (int m = 0, M = calS.calControl.M, N = calS.calControl.N; (m < r) || (m < (N - r)) || (m < M) || (m < (M - m)); m++)
        {
            if (r + m < N && judgeIsOk(p, r + m))
            {
                if (judgeIsEveryOne())
                {
                    count++;
                }
                else if (calS.calControl.elements_self[p, r + m].tag == calS.mt_times_list[index_next])
                {
                    count++;
                }
            }
            if (m != 0 && (r - m) >= calS.calControl.start_N && judgeIsOk(p, r - m))
            {
                if (judgeIsEveryOne() || calS.calControl.elements_self[p, r - m].tag == calS.mt_times_list[index_next])
                {
                    count++;
                }
            }
            if (m != 0 && p + m < M && judgeIsOk(p + m, r))
            {
                if (judgeIsEveryOne() || calS.calControl.elements_self[p + m, r].tag == calS.mt_times_list[index_next])
                {
                    count++;
                }
            }
            if (m != 0 && p - m >= 0 && judgeIsOk(p - m, r))
            {
                if (judgeIsEveryOne() || calS.calControl.elements_self[p - m, r].tag == calS.mt_times_list[index_next])
                {
                    count++;
                }
            }
        }
        return getMovingCount(count);
    }

    /// <summary>
    /// Counts a band three cells wide (i - 1 to i + 1) along j and a band three cells wide (j - 1
    /// to j + 1) along i. Cells where the two bands overlap are examined by both passes and can be
    /// counted twice.
    /// </summary>
    private int getHVExp(int i, int j)
    {

        int count = 0;

        int M = calS.calControl.M, N = calS.calControl.N;

        for (int m = 0; (j - m >= calS.calControl.start_N) || (j + m < N); m++)
        {
            for (int q = -1; q < 2; q++)
            {
                if ((i + q >= 0) && (i + q < M))
                {
                    if (j - m >= calS.calControl.start_N && judgeIsOk(i + q, j - m))
                    {
                        if (judgeIsEveryOne() || calS.calControl.elements_self[i + q, j - m].tag == calS.mt_times_list[index_next])
                        {
                            count++;
                        }
                    }
                    if (m != 0 && j + m < N && judgeIsOk(i + q, j + m))
                    {
                        if (judgeIsEveryOne() || calS.calControl.elements_self[i + q, j + m].tag == calS.mt_times_list[index_next])
                        {
                            count++;
                        }
                    }
                }
            }
        }

        for (int n = 0; (i - n >= 0) || (i + n < M); n++)
        {
            for (int w = -1; w < 2; w++)
            {
                if ((j + w >= 0) && (j + w < N))
                {
                    if ((i - n >= 0) && judgeIsOk(i - n, j + w))
                    {
                        if (judgeIsEveryOne() || calS.calControl.elements_self[i - n, j + w].tag == calS.mt_times_list[index_next])
                        {
                            count++;
                        }
                    }
                    if (n != 0 && i + n < M && judgeIsOk(i + n, j + w))
                    {
                        if (judgeIsEveryOne() || calS.calControl.elements_self[i + n, j + w].tag == calS.mt_times_list[index_next])
                        {
                            count++;
                        }
                    }
                }
            }
        }

        return getMovingCount(count);

    }

    /// <summary>
    /// Counts the 5 by 5 square centred on (i, j), centre included, with the judgeIsOk conditions
    /// written inline.
    /// </summary>
    private int getExpExp(int i, int j)
    {
        int count = 0;
        int x, y;

        int M = calS.calControl.M, N = calS.calControl.N;

        for (int m = -2; m < 3; m++)
        {
            for (int n = -2; n < 3; n++)
            {
                x = i + m;
                y = j + n;
                if (x >= 0 && x < M && y >= calS.calControl.start_N && y < N && calS.calControl.isActives[x, y] && !calS.calControl.isObstacles[x, y] && calS.calControl.elements_self[x, y] != null)
                {
                    if (judgeIsEveryOne() || calS.calControl.elements_self[x, y].tag == calS.mt_times_list[index_next])
                    {
                        count++;
                    }
                }
            }
        }

        return getMovingCount(count);
    }

    /// <summary>
    /// Counts every usable matching cell on the board from start_N upward.
    /// </summary>
    private int getJewelJewel()
    {
        int count = 0;

        int M = calS.calControl.M, N = calS.calControl.N, N0 = calS.calControl.start_N;

        for(int i = 0; i < M; i++)
        {
            for(int j = N0; j < N; j++)
            {
                if (judgeIsOk(i, j))
                {
                    if (judgeIsEveryOne() || calS.calControl.elements_self[i, j].tag == calS.mt_times_list[index_next])
                    {
                        count++;
                    }
                }
            }
        }

        return getMovingCount(count);
    }

    /// <summary>
    /// A cell is usable when it is active, not an obstacle and holds a piece. The path's start, end
    /// and walker cells are inactive obstacles, so they never count.
    /// </summary>
    private bool judgeIsOk(int i, int j)
    {
        if (calS.calControl.isActives[i, j] && !calS.calControl.isObstacles[i, j] && calS.calControl.elements_self[i, j] != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// An empty tag list means any piece counts toward the task.
    /// </summary>
    private bool judgeIsEveryOne()
    {
        if (calS.mt_times_list.Count == 0) return true;

        return false;
    }

    /// <summary>
    /// Adds steps for an ordinary clear of count_miss pieces tagged tag_ at pos. Type 0 takes
    /// count_miss as the step count directly; any other type scales it through getMovingCount, so 4
    /// pieces give 1 step. With a tag list, only the current target tag adds steps, and a blocked
    /// next cell stops the call after the task icon is refreshed.
    /// </summary>
    public void toAddTask(Vector3 pos, string tag_, int count_miss,int type)
    {
        if (isObstacle)
        {
            Debug.Log("the next element is obstacle !");
            return;
        }

        int count = (type == 0) ? count_miss : getMovingCount(count_miss);

        int len = calS.mt_times_list.Count;

        if (len == 0)
        {
            count_total += count;

            if (count != 0)
            {
                if (!calS.isWin && !calS.isLose && !calS.isGetResult)
                    calS.calControl.pool.pullFly().startFly(pos, tag_);
            }
        }
        else
        {
            // The end cell is always an obstacle, so it is excluded here; otherwise the walker
            // could never be allowed to reach it.
            if (index_move + 1 < length_path && index_move + 1 != length_path - 1)
            {
                int m = pis[index_move + 1].i;
                int n = pis[index_move + 1].j;
                if (judgeNextIsObs(m, n))
                {
                    Debug.Log("the next element is null or obstacle ! ---------- obstacle type : ");

                    setObsTask(m, n);

                    return;
                }
            }

            if (calS.mt_times_list[index_next] == tag_)
            {
                count_total += count;

                if (!isAuto)
                {
                    index_next = ((index_next + 1) >= len) ? 0 : index_next + 1;
                    isAuto = true;
                }
                if (count != 0)
                {
                    if (!calS.isWin && !calS.isLose && !calS.isGetResult)
                        calS.calControl.pool.pullFly().startFly(pos, tag_);
                }
            }
        }

    }

    /// <summary>
    /// Maps a cleared count to steps: 0 to 2 give 0, 3 to 5 give 1, 6 to 9 give 2, 10 to 14 give 3,
    /// and 15 or more give 4.
    /// </summary>
    public int getMovingCount(int count_miss)
    {
        if (count_miss >= 15)
            return 4;
        else if (count_miss >= 10)
            return 3;
        else if (count_miss >= 6)
            return 2;
        else if (count_miss >= 3)
            return 1;
        return 0;
    }

    /// <summary>
    /// Spends the pending count_total steps through the moveNext coroutine.
    /// </summary>
    public void startMove()
    {
        StartCoroutine("moveNext");
    }

    /// <summary>
    /// Walks the walker up to count_total cells along pis, one every 0.1 s. Each normal step swaps
    /// the walker with the piece in the next cell, sends that piece back to the cell just left, and
    /// records column i for refilling; a blocked next cell ends the walk. From the cell before the
    /// end, the next step moves the walker into the end cell, hides it and requests the result.
    /// </summary>
    IEnumerator moveNext()
    {
        // If an earlier walk was halted by a blocker that has since cleared, one step is granted
        // even when nothing else was earned.
        if (isObstacle && index_move + 1 < length_path && index_move + 1 != length_path - 1)
        {
            int m = pis[index_move + 1].i;
            int n = pis[index_move + 1].j;
            if (!judgeNextIsObs(m, n))
            {
                count_total++;
            }
        }

        if (count_total != 0)
        {
            calS.completeTaskStep = 0;

            calS.calControl.soundControl.playCat();

            // During the novice guide the walk is capped at 2 steps.
            if(GuidetNovice.isLeading && count_total > 2) count_total = 2;
        }

        List<int> columns = new List<int>();

        for (int k = 0; k < count_total;k++)
        {
            // Reached only once index_move has passed the last cell; the task is marked done and
            // the result requested.
            if (index_move >= length_path)
            {

                isGetPoint = true;
                count_total = 0;

                if (!calS.isGetResult)
                    calS.calControl.winOrLost.getResult();

                yield break;
            }

            int i = pis[index_move].i;
            int j = pis[index_move].j;

            // Final step: the walker's reference replaces the end piece in elements_self, and its
            // old cell is freed and made active so the refresh of column i can fill it.
            if (index_move == length_path - 2)
            {
                int p = pis[index_move + 1].i;
                int q = pis[index_move + 1].j;

                isGetPoint = true;
                count_total = 0;

                calS.calControl.elements_self[p, q] = calS.calControl.elements_self[i, j];
                calS.calControl.elements_self[i, j] = null;

                calS.calControl.isActives[i, j] = true;
                calS.calControl.isObstacles[i, j] = false;

                // With no walker piece, count_total is already 0 here, so the loop ends and the
                // touched columns are refilled.
                if (calS.calControl.elements_self[p, q] == null) continue;

                CalSelf cs = calS.calControl.elements_self[p, q];
                cs.moveTo(calS.calControl.elementPos[p, q] + new Vector3(0, 0, -2), 0.2f, p, q);
                cs.qp.CreatNewAnimation(WrapMode.Once,JumpState.Jump);

                yield return new WaitForSeconds(0.1f);
                calS.calControl.refreshElemet_i_2(i);

                yield return new WaitForSeconds(0.2f);
                if (calS.calControl.elements_self[p, q] != null)
                    calS.calControl.elements_self[p, q].gameObject.SetActive(false);

                if (!calS.isGetResult)
                    calS.calControl.winOrLost.getResult();

                yield break;
            }

            int m1 = pis[index_move + 1].i;
            int n1 = pis[index_move + 1].j;

            // The walker and the next cell's piece swap places in elements_self, and the active
            // and obstacle flags follow the walker.
            if (!judgeNextIsObs(m1,n1))
            {
                index_move++;

                isObstacle = false;

                // After the last earned step, the icon is updated for the cell the walker will
                // face next.
                if(k == count_total - 1 && index_move + 1 < length_path)
                    setObsTask(pis[index_move + 1].i, pis[index_move + 1].j);

                CalSelf self = calS.calControl.elements_self[i, j];
                calS.calControl.elements_self[i, j] = calS.calControl.elements_self[m1, n1];
                calS.calControl.elements_self[m1, n1] = self;

                CalSelf cs = calS.calControl.elements_self[m1, n1];
                cs.moveTo(calS.calControl.elementPos[m1, n1], 0.2f, m1, n1);
                cs.qp.CreatNewAnimation(WrapMode.Once, JumpState.Jump);

                calS.calControl.isActives[m1, n1] = false;
                calS.calControl.isActives[i, j] = true;

                calS.calControl.isObstacles[m1, n1] = true;
                calS.calControl.isObstacles[i, j] = false;

                if (calS.calControl.elements_self[i, j] != null)
                    calS.calControl.elements_self[i, j].moveTo(calS.calControl.elementPos[i, j], 0.2f, i, j);

                // Each column is listed once, so judgeRefreshAgain_i refills it once after the
                // walk.
                if (!columns.Contains(i)) columns.Add(i);
            }
            else
            {
                // Blocked: the walk stops and its remaining steps are dropped; a later moveNext
                // may grant one step once the blocker clears.
                isObstacle = true;
                setObsTask(m1, n1);
                count_total = 0;
                break;
            }

            yield return new WaitForSeconds(0.1f);

            // Once the walker is next to the end, the end piece switches to another material.
            if (index_move == length_path - 2)
            {
                calS.calControl.elements_self[pis[length_path - 1].i, pis[length_path - 1].j].myRenderer.material = calS.calControl.pool.resourcesMats[LoadMaterilsIndex.GetInstance.find_end2_index];
            }
        }

        // Any steps left after the loop are discarded before the refill starts.
        count_total = 0;

        StartCoroutine(calS.calControl.judgeRefreshAgain_i(columns));

    }

    /// <summary>
    /// A cell blocks the walker when it is inactive or an obstacle, whatever piece it holds.
    /// </summary>
    private bool judgeNextIsObs(int m,int n)
    {
        if (calS.calControl.isActives[m, n] && !calS.calControl.isObstacles[m, n]) return false;

        return true;
    }

    /// <summary>
    /// Points the first task icon at whatever blocks cell (m, n). Frozen cells, the crate effects,
    /// viruses and password door parts each set isObstacle and hide logo_inf; any other piece, or
    /// an empty cell, shows the current target tag instead. isObstacle is never cleared here, only
    /// by a successful step in moveNext.
    /// </summary>
    private void setObsTask(int m, int n)
    {
        if (calS.calControl.elements_self[m, n] != null)
        {
            if (calS.calControl.mapObsInfo.elementFrozens[m, n] != null)
            {
                isObstacle = true;
                calS.gameUICtrl.myTaskSprite[0].spriteName = "longzi";
                logo_inf.SetActive(false);
            }
            else
            {
                CalSelf cs = calS.calControl.elements_self[m, n];

                if (cs.effect == Effect.WoodenCrated1 || cs.effect == Effect.WoodenCrated2 || cs.effect == Effect.WoodenCrated3)
                {
                    isObstacle = true;
                    if (calS.calControl.elements_self[m, n].name == calS.key_earth)
                    {
                        calS.gameUICtrl.myTaskSprite[0].spriteName = "earth";
                    }
                    else
                    {
                        calS.gameUICtrl.myTaskSprite[0].spriteName = "qiang1";
                    }
                    logo_inf.SetActive(false);
                }
                else if (cs.effect == Effect.Viruses)
                {
                    isObstacle = true;
                    calS.gameUICtrl.myTaskSprite[0].spriteName = "meijun";
                    logo_inf.SetActive(false);
                }
                else if (cs.effect == Effect.PassWordDoorBody)
                {
                    isObstacle = true;
                    calS.gameUICtrl.myTaskSprite[0].spriteName = "p_0";
                    logo_inf.SetActive(false);
                }
                else if (cs.effect == Effect.PassWordDoor)
                {
                    // Password doors take the sprite at the same position in paths as the piece's
                    // colour tag has in colors; an unlisted tag falls back to the first sprite.
                    isObstacle = true;
                    string[] paths = new string[] { "p_1", "p_2", "p_3", "p_4", "p_5", "p_6" };
                    string[] colors = new string[] { "Red", "Orange", "Yellow", "Green", "Cyan", "Blue" };
                    string color = calS.calControl.elements_self[m, n].tag;
                    int index = 0;

                    for (int i = 0; i < 6; i++)
                    {
                        if(color == colors[i])
                        {
                            index = i;
                            break;
                        }
                    }

                    calS.gameUICtrl.myTaskSprite[0].spriteName = paths[index];
                    logo_inf.SetActive(false);
                }
                else
                {
                    if (calS.mt_times_list.Count != 0)
                    {
                        calS.gameUICtrl.myTaskSprite[0].spriteName = calS.mt_times_list[index_next].ToLower();
                        logo_inf.SetActive(true);
                    }
                }

                // Pending steps are dropped whenever isObstacle is set, including when an earlier
                // call had already set it.
                if (isObstacle)
                {
                    count_total = 0;
                }
            }
        }
        else
        {
            if (calS.mt_times_list.Count != 0)
            {
                calS.gameUICtrl.myTaskSprite[0].spriteName = calS.mt_times_list[index_next].ToLower();
                logo_inf.SetActive(true);
            }
        }
    }

    /// <summary>
    /// True while the walk is unfinished and steps are waiting to be spent.
    /// </summary>
    public bool judgeIsGo()
    {
        if (!isGetPoint && count_total != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Lays one path tile per cell, choosing a shape code from the directions to the next and
    /// previous cells given by getDir. Code 1 is used for runs along j, 0 for runs along i, and 2
    /// to 5 for corners. When no case matches, dir keeps the previous cell's code. For cells
    /// (2,3),(2,4),(3,4), the middle cell has next direction 2 and previous direction 0, which
    /// gives dir 2.
    /// </summary>
    private void setBG()
    {
        int dir = 0;

        for (int i = 0; i < length_path; i++)
        {
            if (i + 1 < length_path)
            {
                int dir_tmp = getDir(i, i + 1);

                if (dir_tmp == 0)
                {
                    if (i - 1 >= 0)
                    {
                        if (getDir(i, i - 1) == 1)
                        {
                            dir = 1;
                        }
                        else if (getDir(i, i - 1) == 2)
                        {
                            dir = 2;
                        }
                        else if (getDir(i, i - 1) == 3)
                        {
                            dir = 3;
                        }
                    }
                    else
                    {
                        dir = 1;
                    }
                }
                else if (dir_tmp == 1)
                {
                    if (i - 1 >= 0)
                    {
                        if (getDir(i, i - 1) == 0)
                        {
                            dir = 1;
                        }
                        else if (getDir(i, i - 1) == 2)
                        {
                            dir = 4;
                        }
                        else if (getDir(i, i - 1) == 3)
                        {
                            dir = 5;
                        }
                    }
                    else
                    {
                        dir = 1;
                    }
                }
                else if (dir_tmp == 2)
                {
                    if (i - 1 >= 0)
                    {
                        if (getDir(i, i - 1) == 0)
                        {
                            dir = 2;
                        }
                        else if (getDir(i, i - 1) == 1)
                        {
                            dir = 4;
                        }
                        else if (getDir(i, i - 1) == 3)
                        {
                            dir = 0;
                        }
                    }

                }
                else if (dir_tmp == 3)
                {
                    if (i - 1 >= 0)
                    {
                        if (getDir(i, i - 1) == 0)
                        {
                            dir = 3;
                        }
                        else if (getDir(i, i - 1) == 1)
                        {
                            dir = 5;
                        }
                        else if (getDir(i, i - 1) == 2)
                        {
                            dir = 0;
                        }
                    }
                }

            }
            else
            {
                if (i - 1 >= 0)
                {
                    int dir_tmp = getDir(i, i - 1);

                    if (dir_tmp == 0)
                    {
                        dir = 1;
                    }
                    else if (dir_tmp == 1)
                    {
                        dir = 1;
                    }
                    else if (dir_tmp == 2)
                    {
                        dir = 0;
                    }
                    else if (dir_tmp == 3)
                    {
                        dir = 0;
                    }
                }
            }

            calS.calControl.pool.setFindPath(calS.calControl.elementPos[pis[i].i, pis[i].j] + new Vector3(0, 0, 1), dir);
        }
    }

    /// <summary>
    /// Direction from pis[index1] to pis[index2]. Cells sharing i give 0 or 1 (0 if index2 has the
    /// smaller j), and cells sharing j give 2 or 3 (3 if index2 has the smaller i). Cells sharing
    /// neither give 0, and identical cells give 1.
    /// </summary>
    private int getDir(int index1,int index2)
    {
        if(pis[index1].i == pis[index2].i)
        {
            if (pis[index1].j > pis[index2].j)
            {
                return 0;
            }
            return 1;
        }
        else if(pis[index1].j == pis[index2].j)
        {
            if (pis[index1].i > pis[index2].i)
            {
                return 3;
            }
            return 2;
        }

        return 0;
    }

    /// <summary>
    /// One path cell: grid coordinates i and j plus its position index along the path.
    /// </summary>
    class PathIndex
    {
        public int i;
        public int j;
        public int index;

        public PathIndex(int i,int j,int index)
        {
            this.i = i;
            this.j = j;
            this.index = index;
        }

    }
}
