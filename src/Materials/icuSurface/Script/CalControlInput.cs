/*
 * Handles a tap on the board and the swap it may lead to. inputFuntion raycasts from the tap to an
 * element. It then selects that element, deselects it, moves the selection, or, for an adjacent
 * pair with no wall between, calls exchangeElement. A special pair is swapped through
 * CalProcedure.exchangeElementPos; an ordinary pair is swapped here and swapped back unless
 * isCanChangeElement reads true again once the removal checks have started. A successful swap
 * costs one move, and waitOneMoveOver runs the end-of-move steps after the board settles.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 选择、交换元素，交换失败换回，刷新时打乱
/// </summary>
public partial class CalControl
{
    void inputFuntion(Vector3 pos)
    {
        // Taps are ignored while a swap is in progress, while a chain is resolving, while
        // CalProcedure still has work counted, and whenever isCanChangeElement is off.
        if (!isCanChangeElement || isExchangeElement || isLinking_Remove || !calProcedure.judgeIsOver())
        {
            return;
        }

        ray = Camera.main.ScreenPointToRay(pos);
        // Only colliders in mask within 20 units can be picked.
        if (!Physics.Raycast(ray, out hit, 20, mask.value))
        {
            return;
        }

        CalSelf cs = hit.transform.GetComponent<CalSelf>();
        if (cs == null)
        {
            return;
        }

        int i = cs.i;
        int j = cs.j;
        // Rejects an element whose stored i, j lie outside the board or no longer match its grid
        // entry. Also rejects cells that CalProcedure says cannot move or that the novice guide
        // does not allow.
        if (i < 0 || i >= M || j < start_N || j >= N || elements_self[i, j] != cs || !judgeCanExchange(i, j))
        {
            return;
        }

        // First tap: select the element and remember its cell in old_i, old_j.
        if (!isSelectedOne)
        {
            cs.selectElement();
            old_i = i;
            old_j = j;
            isPressAgain = false;
            return;
        }

        if (i == old_i && j == old_j)
        {
            #region 再次点击同一个 取消选择
            // A repeat tap on the selected cell deselects only when isPressAgain is set, and it
            // also sets isExchangeElement.
            if (isPressAgain)
            {
                cs.clearSelectElement();
                isPressAgain = false;
                isExchangeElement = true;
            }
            #endregion
            return;
        }

        // Neighbours differ by exactly one in i plus j: (2,3) and (3,3) are neighbours, (2,3) and
        // (3,4) are not. A neighbour behind a wall is treated like a distant cell.
        if (Mathf.Abs(i - old_i) + Mathf.Abs(j - old_j) != 1 || isWallBetween(old_i, old_j, i, j))
        {
            #region 点击不相邻的 改为选择这个
            if (isPressAgain)
            {
                clearSelectFirst();
                cs.selectElement();
                old_i = i;
                old_j = j;
                isPressAgain = false;
            }
            #endregion
            return;
        }

        // isExchangeElement is set before the swap so that the first check ignores further taps.
        isExchangeElement = true;
        isPressAgain = false;
        exchangeElement(old_i, old_j, i, j);
    }

    bool judgeCanExchange(int i, int j)
    {
        // While the novice guide is leading, only cells the guide allows can be picked.
        return calProcedure.canExchange(i, j) && (!GuidetNovice.isLeading || guidetN.judgeIsOperation(i, j));
    }

    public bool isWallBetween(int m1, int n1, int m2, int n2)
    {
        // The pair is put in order so the first cell has the smaller i and j. A difference in i
        // then checks the first cell's right wall and the second's left wall, otherwise the
        // first's up wall and the second's down wall; (3,2),(2,2) checks wallInfo[2,2].isRightWall
        // or wallInfo[3,2].isLeftWall.
        if (m1 > m2 || n1 > n2)
        {
            return isWallBetween(m2, n2, m1, n1);
        }

        if (m1 < m2)
        {
            return mapObsInfo.wallInfo[m1, n1].isRightWall || mapObsInfo.wallInfo[m2, n2].isLeftWall;
        }

        return mapObsInfo.wallInfo[m1, n1].isUpWall || mapObsInfo.wallInfo[m2, n2].isDownWall;
    }

    void exchangeElement(int m1, int n1, int m2, int n2)
    {
        // Input is locked for the swap; isCheckToExtend starts true, so viruses spread after this
        // move unless a hit clears it.
        isCanChangeElement = false;
        isCheckToExtend = true;

        ExchangeState state_ = calProcedure.getExchangeState(m1, n1, m2, n2);
        // A combinable special pair is swapped through CalProcedure, which stores the pair to fire
        // later. On virus levels virusesC decides whether spreading still happens. The swap counts
        // as a move at once and unlocks input.
        if (state_ != ExchangeState.NULL)
        {
            #region 特效交换
            if (virusesC.isViruses)
            {
                isCheckToExtend = virusesC.judgeIsToChange(m2, n2, m1, n1, state_);
            }
            calProcedure.exchangeElementPos(new ParameterVector2(m1, n1), new ParameterVector2(m2, n2), delayExchangeTime);
            isCanChangeElement = true;
            setOneMove();
            #endregion
            return;
        }

        // Ordinary swap: both elements trade grid slots and move to their new cells over
        // delayExchangeTime.
        swapGameObject(ref elements_self[m1, n1], ref elements_self[m2, n2]);
        elements_self[m1, n1].moveTo(elementPos[m1, n1], delayExchangeTime, m1, n1);
        elements_self[m2, n2].moveTo(elementPos[m2, n2], delayExchangeTime, m2, n2);

        StartCoroutine(judgeRemoveElement(m2, n2));
        StartCoroutine(judgeRemoveElement(m1, n1));

        // isCanChangeElement was cleared at the top, so it is true here only if one of the two
        // judgeRemoveElement coroutines set it again before its first yield, the part
        // StartCoroutine runs at once. Otherwise the exchange sound plays and changeBack undoes
        // the swap without costing a move.
        if (isCanChangeElement)
        {
            setOneMove();
        }
        else
        {
            soundControl.playExchange();
            changeBack(m1, n1, m2, n2);
        }
    }

    /// <summary>
    /// 交换成功 算一步
    /// </summary>
    void setOneMove()
    {
        // Marks the move as started, takes one from the move count and starts waitOneMoveOver.
        isSliderMouse = true;
        isLinking_Remove = true;
        calS.calCondition.isSilder = true;
        calS.cutMoveCount();
        StartCoroutine(waitOneMoveOver());
    }

    /// <summary>
    /// 这一步消除结束后：病毒扩散、boss、泥土上升
    /// </summary>
    IEnumerator waitOneMoveOver()
    {
        // Waits out the swap animation, then checks every frame until no chain, counted work,
        // movement or refresh is left.
        yield return new WaitForSeconds(delayExchangeTime);

        while (isLinking_Remove || !calProcedure.judgeIsOver() || judgeIsMoving() || judgeIsRefreshing())
        {
            yield return null;
        }

        // Once the level has a result, the end-of-move steps are skipped.
        if (calS.isGetResult)
        {
            yield break;
        }

        // Viruses spread only if this move destroyed none, because CalProcedure.hitObstacle clears
        // isCheckToExtend when it hits one.
        if (virusesC.isViruses && isCheckToExtend)
        {
            virusesC.toStartExtend();
        }

        if (calS.isBoss && calS.bossParmsList.Count != 0)
        {
            bossFuntion.bossWork(delayExchangeTime);
        }

        if (calS.taskHashNew.ContainsKey(calS.key_earth))
        {
            calProcedure.checkEarthCount();
        }
    }

    void restoreGo()
    {
        // Swaps the two cells back only if both still hold elements; input is unlocked either way.
        if (elements_self[i_, j_] != null && elements_self[k_, l_] != null)
        {
            swapGameObject(ref elements_self[i_, j_], ref elements_self[k_, l_]);
            elements_self[i_, j_].moveTo(elementPos[i_, j_], delayExchangeTime, i_, j_);
            elements_self[k_, l_].moveTo(elementPos[k_, l_], delayExchangeTime, k_, l_);
        }

        isCanChangeElement = true;
    }

    /// <summary>
    /// 打乱可以移动的元素
    /// </summary>
    void refreshAgain_2()
    {
        List<ParameterVector2> list = new List<ParameterVector2>();
        for (int j = start_N; j < N; j++)
        {
            for (int i = 0; i < M; i++)
            {
                // Movable cells are occupied, active, not obstacles, not tagged with a tag in
                // spdi.boy, and on bomb levels not carrying a bomb.
                if (elements_self[i, j] != null && !isObstacles[i, j] && isActives[i, j] && !spdi.boy.Contains(elements_self[i, j].tag)
                    && !(calS.isProZhaDan && elements_self[i, j].eff_boomG != null))
                {
                    list.Add(new ParameterVector2(i, j));
                }
            }
        }

        // Fisher–Yates shuffle over the collected cells: each step swaps entry k with a random
        // entry from 0 to k, so every order is equally likely. Elements change slots but are not
        // moved on screen here.
        for (int k = list.Count - 1; k > 0; k--)
        {
            int r = Random.Range(0, k + 1);
            swapGameObject(ref elements_self[list[k].x, list[k].y], ref elements_self[list[r].x, list[r].y]);
        }

        // Each element's own i and j are rewritten to its new cell, because inputFuntion compares
        // them with the grid.
        for (int k = 0; k < list.Count; k++)
        {
            elements_self[list[k].x, list[k].y].i = list[k].x;
            elements_self[list[k].x, list[k].y].j = list[k].y;
        }
    }
}
