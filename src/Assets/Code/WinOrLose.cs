/*
 * Runs the end-of-level flow. getResult disables input and re-invokes itself every 0.5s until the
 * board settles, then getResult_ShowLabel decides between a loss and a possible win. A loss goes
 * to askToBuy_lose; a win shows a reward banner and chains enterResult, startChange and
 * judgeResult. startChange turns leftover moves or seconds into special tiles on random Normal
 * cells at 1000 points each. clearUpSpet fires the remaining specials one at a time, and
 * judgeIsWait is the shared "board still busy" test used between every stage.
 */
using UnityEngine;
using System.Collections;

public class WinOrLose : MonoBehaviour 
{
    public CalControl calControl;
    public CalProcedure calProcedure;
    public SoundControl soundControl;
    public PoolManger pool;
    private GlobeData_UI mGloda = GlobeData_UI.GetInstance;
    private CalScore calScore = CalScore.GetInstance;
    private SpecialDataInfo spET = SpecialDataInfo.GetInstance;
    private CalData calData = CalData.GetInstance;
    /// <summary>
    /// Seconds to wait after firing each special during clear-up loops.
    /// </summary>
    float clearUpTime = 0.6f;
    /// <summary>
    /// Duration of each fly animation, and also the wait before the target tile is converted.
    /// </summary>
    float flyTime = 0.2f;
    /// <summary>
    /// Set after a win, so neither judgeResult nor changeEnergy adds energy a second time.
    /// </summary>
    bool iswinToAddEnergy;

    public void getResult()
    {
        //cancel all the button
        calScore.gameUICtrl.falseTheCollider();

        // Set before the wait check, so these flags already hold during the 0.5s retries.
        calScore.isStart = false;
        calScore.isGetResult = true;
        // judgeIsWait(false) never fires specials; find-target levels also wait while
        // findTarget.judgeIsGo() is true.
        if (judgeIsWait(false) || (calScore.isFindTarget && calScore.calControl.findTarget.judgeIsGo()))
        {
            Invoke("getResult", 0.5f);
            Debug.Log("get result");
            return;
        }
        
        Debug.Log("to wait result ");

        if(calControl.isPrompting)
        {
            calControl.stopPrompting();
        }
        //cancel animation
        if(!calScore.isTime)
            calScore.calCondition.animS.restoreOldState();
        System.GC.Collect();
        StartCoroutine(getResult_ShowLabel());
    }

    private IEnumerator getResult_ShowLabel()
    {
        bool isBoom = false;
        //判断输赢  游戏失败
        if (!calScore.calCondition.checkIsCompleteTask())
        {
            calScore.isLose = true;
            //还没有成功 --- 如需播放 炸弹动画  则在此播放
            if (calScore.isProZhaDan && calScore.isBoomed)
            {
                calScore.isBoomed = false;
                yield return null;
                calControl.prozhadan.boomed();
                isBoom = true;
            }
        }
        // Integral and find-target levels may play the bomb even when the task is complete; if the
        // first block already cleared isBoomed, this block does not repeat it.
        if (calScore.isIntegralTask || calScore.isFindTarget)
        {
            //积分没有增加  则爆炸 
            if (calScore.isBoomed && calScore.isProZhaDan && calScore.isBoomed)
            {
                calScore.isBoomed = false;
                yield return null;
                calControl.prozhadan.boomed();
                isBoom = true;
            }
        }
        if (calScore.isFindTarget && !calScore.calControl.findTarget.isGetPoint)
        {
            calScore.isLose = true; 
        }

        if (calScore.isLose)
        {
            yield return new WaitForSeconds(0.5f);
            // Type 0 covers running out of time or moves and any other loss; type 1 is used only
            // when a bomb just went off and time or moves remain.
            if (calScore.isTime && calScore.totalTime == 0)
            {
                askToBuy_lose(0);
            }
            else if (!calScore.isTime && calScore.totalMoveCount == 0)
            {
                askToBuy_lose(0);
            }
            else if (isBoom)
            {
                askToBuy_lose(1);
            }
            else
            {
                askToBuy_lose(0);
            }
        }
        else
        {
            soundControl.changeBGVolume(0);
            Debug.Log("galsara ... wait to judge result -- changeTimeScale");

            // The banner shows only if time, moves or a removable special remain, and for integral
            // tasks only with at least one star. It fades in over 0.3s while scaling up from 0.1,
            // holds for 1s, then shrinks and fades over 0.5s. Finally it is hidden, its iTween
            // component removed, and its scale reset for the next use.
            if ((calScore.totalTime > 0 || calScore.totalMoveCount > 0 || (calProcedure.judgeRemoveSpet()))
                && (!calScore.isIntegralTask || calScore.starNumber >= 1))
            {
                soundControl.playRewardTime();
                if (calControl.tex_rewardTime != null)
                {
                    calControl.tex_rewardTime.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
                    TweenAlpha.Begin(calControl.tex_rewardTime, 0.3f, 1);
                    calControl.tex_rewardTime.transform.localScale = Vector3.one;
                    calControl.tex_rewardTime.SetActive(true);
                    iTween.ScaleFrom(calControl.tex_rewardTime, Vector3.one * 0.1f, 0.5f);

                    yield return new WaitForSeconds(1f);

                    TweenAlpha.Begin(calControl.tex_rewardTime, 0.2f, 0);
                    iTween.ScaleTo(calControl.tex_rewardTime, Vector3.one * 0.01f, 0.5f);
                    yield return new WaitForSeconds(0.5f);
                    calControl.tex_rewardTime.SetActive(false);
                    iTween it = calControl.tex_rewardTime.GetComponent<iTween>();
                    if (it != null)
                        Destroy(it);
                    calControl.tex_rewardTime.transform.localScale = Vector3.one;
                }
            }
            else Debug.Log(" null spet -------------------- ");

            // Runs whether or not the banner was shown.
            StartCoroutine(enterResult());
        }
    }

    private IEnumerator enterResult()
    {
        // clearUpSpet starts one special per call and returns true while any remain, so each pass
        // fires one and waits clearUpTime.
        while (clearUpSpet())
        {
            Debug.Log("enterResult :  !");
            yield return new WaitForSeconds(clearUpTime);
        }
        while (judgeIsWait(true))
        {
            yield return new WaitForSeconds(0.5f);
        }
        StartCoroutine(startChange());
    }

    IEnumerator startChange()
    {
        if (calScore.totalMoveCount > 0)
        {
            int normalCount = countNormalTiles();
            // Leftover moves are capped below the number of Normal tiles. Example: 12 moves with 8
            // Normal tiles gives 7 conversions; 5 moves with 8 tiles stays 5.
            calScore.totalMoveCount = calScore.totalMoveCount > normalCount ? normalCount - 1 : calScore.totalMoveCount;
            // Each pass picks a random Normal cell, plays the fly effect, waits flyTime, converts
            // the cell and adds 1000 points.
            while (calScore.totalMoveCount > 0)
            {
                calControl.soundControl.playChange();
                Vector2 vec2 = randIndex_XY();
                pool.pullFlyToElement().flyToElement(calControl.elementPos[(int)vec2.x, (int)vec2.y], flyTime);
                yield return new WaitForSeconds(flyTime);
                changeHV(vec2);
                if (calScore.totalMoveCount > 0) calScore.totalMoveCount --;
                calScore.addScore(1000);
                calScore.calCondition.updateTimeOrStep();
            }
            calScore.totalMoveCount = 0;
        }
        if (calScore.totalTime > 0)
        {
            int mod = calScore.totalTime % 5;
            // Remaining seconds are turned into 5-second chunks, rounded up. Example: 23s gives
            // mod 3 and (23 + 2) / 5 = 5 conversions; 20s gives mod 0 and 20 / 5 = 4.
            int times = (calScore.totalTime + (5 - mod) % 5) / 5;
            int normalCount = countNormalTiles();
            times = times > normalCount ? normalCount - 1 : times;
            for (int i = 0; i < times; i++)
            {
                calControl.soundControl.playChange();
                Vector2 vec2 = randIndex_XY();
                pool.pullFlyToElement().flyToElement(calControl.elementPos[(int)vec2.x, (int)vec2.y], flyTime);
                yield return new WaitForSeconds(flyTime);
                changeHV(vec2);
                // Clamped at zero, so a final partial chunk such as 3s ends at 0.
                calScore.totalTime = (calScore.totalTime - 5 >= 0) ? (calScore.totalTime - 5) : 0;
                calScore.addScore(1000);
                calScore.calCondition.updateTimeOrStep();
            }
            calScore.totalTime = 0;
            calScore.calCondition.updateTimeOrStep();
        }

        /* 等积木堆清理完毕   检查 */
        while (clearUpSpet())
        {
            yield return new WaitForSeconds(clearUpTime);
        }
        while (judgeIsWait(true))
        {
            yield return new WaitForSeconds(0.5f);
        }
        StartCoroutine(judgeResult());
    }

    /// <summary>
    /// Counts active, unobstructed cells with a Normal effect whose tag is not in spET.boy;
    /// startChange uses this count to cap its conversions.
    /// </summary>
    int countNormalTiles()
    {
        int count = 0;
        for (int i = 0; i < calControl.M; i++)  //列
        {
            for (int j = calControl.start_N; j < calControl.N; j++)  //行
            {
                if (calControl.elements_self[i, j] != null
                    && calControl.isActives[i, j] && !calControl.isObstacles[i, j]
                    && !spET.boy.Contains(calControl.elements_self[i, j].tag)
                    && calControl.elements_self[i, j].effect == Effect.Normal)
                {
                    count ++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Draws random cells until one holds a Normal element that is not an obstacle, so at least one
    /// such cell must exist for the loop to end.
    /// </summary>
    Vector2 randIndex_XY()
    {
        int i = Random.Range(0, calControl.M);
        int j = Random.Range(calControl.start_N, calControl.N);
        while (calControl.elements_self[i, j] == null 
            || calControl.isObstacles[i, j] || calControl.elements_self[i, j].effect != Effect.Normal)
        {
            i = Random.Range(0, calControl.M);
            j = Random.Range(calControl.start_N, calControl.N);
        }
        return new Vector2(i, j);
    }

    void changeHV(Vector2 vec2)
    {
        int i = (int)vec2.x;
        int j = (int)vec2.y;
        // The cell may have changed during the preceding fly wait, so empty or blocked cells are
        // skipped.
        if (calControl.elements_self[i, j] == null || calControl.isObstacles[i, j])
            return;
        // Random.Range(0, 2) yields 0 or 1, and the flag passed to getType is true for 0 and false
        // for 1. The old element goes back to the pool before changeState fills the cell with the
        // new type.
        int random_vs = Random.Range(0, 2);
        int type = calData.getType(4, calControl.elements_self[i, j].tag, (random_vs == 1 ? false : true), false);
        pool.inIt(calControl.elements_self[i, j]);
        calControl.elements_self[i, j] = null;
        calProcedure.changeState(i, j, type);
    }

    private bool clearUpSpet()
    {
        // Scans every column from 0, starts the first bomb, stripe or one-kind special it finds
        // and returns true. It returns false when none are left. The count_link reset happens on
        // every call.
        calControl.count_link = 0;
        for (int i = 0; i < calControl.M; i++)  //列
        {
            for (int j = 0; j < calControl.N; j++)  //行
            {
                if (calControl.isActives[i, j]  && calControl.elements_self[i, j] != null)
                {
                    CalSelf cs = calControl.elements_self[i, j];
                    if (cs.effect == Effect.ExplodeElement)  //炸弹
                    {
                        StartCoroutine(calProcedure.setExplodeElement(i, j));
                        return true;
                    }
                    //条纹特效
                    if (cs.effect == Effect.ReMoveElementH || cs.effect == Effect.ReMoveElementV)
                    {
                        StartCoroutine(calProcedure.setRemoveElement(i, j));
                        return true;
                    }
                    //同种
                    if (cs.effect == Effect.RemoveOnekindElement)
                    {
                        StartCoroutine(calProcedure.setRemoveOneKindElement(i, j));
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private IEnumerator judgeResult()
    {
        while(clearUpSpet())
        {
            yield return new WaitForSeconds(clearUpTime);
        }
        yield return new WaitForSeconds(0.1f);
        while (judgeIsWait(true))
        {
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(0.2f);

        Vector3 pos = calControl.transform.position;
        // The camera shift happens when the score reaches the first threshold in integral_123.
        if (calScore.integral >= calScore.integral_123[0])
        {
            calControl.camear_scene.transform.position = pos + new Vector3(-30, 0, 0);
        }
        // Win or lose here depends only on starNumber being above zero.
        if (calScore.starNumber == 0)
        {
            calScore.isLose = true;
        }
        else
        {
            calScore.isWin = true;
        }

        if (calScore.isWin)
        {
            soundControl.changeBGVolume(0.0f);
            soundControl.playWinGame();
            Debug.Log("win game !");
            // The stored MaxLevel is reloaded and raised to curLevel + 1 only when the current
            // level is at or beyond it. Example: stored 5 with curLevel 5 becomes 6, while
            // curLevel 3 leaves it at 5.
            if (mGloda.hasKey("MaxLevel"))
            {
                Debug.Log(calScore.MaxLevel + "calScore.MaxLevel +++++++++");
                calScore.MaxLevel = mGloda.getInt("MaxLevel", calScore.MaxLevel);
                if (calScore.curLevel >= calScore.MaxLevel)
                {
                    Debug.Log(calScore.MaxLevel + "calScore.MaxLevel");
                    calScore.MaxLevel = calScore.curLevel + 1;
                    mGloda.setInt("MaxLevel", calScore.MaxLevel);
                }
            }
            else
            {
                calScore.MaxLevel = calScore.curLevel + 1;
                mGloda.setInt("MaxLevel", calScore.MaxLevel);
            }
            Debug.Log(calScore.MaxLevel + "calScore.MaxLevel" + "----------" + calScore.curLevel);
            if (calScore.isBoss)
            {
                mGloda.addMyBossDatasInList_BOSS(calScore.starNumber, calScore.integral);
            }
            else
            {
                mGloda.addMyDatasInList(calScore.starNumber, calScore.integral);
            }
            calScore.gameUICtrl.winOrLoseShow(true);
            // The analytics level number is 1-based: level + 1.
            UmengStatistics.FinishLevel((calControl.level + 1).ToString());

            // One energy is added only when energy is not infinite and no win has already added
            // it.
            if (!iswinToAddEnergy && GlobeData_UI.GetInstance.pullIntData(KeyType.ENERGY_INFINITE) == 0)
            {
                GlobeData_UI.GetInstance.changeIntData(KeyType.ENERGY, 1);
                DontDestroyObj.ddo.toCheckInternetTime();
            }
            iswinToAddEnergy = true;
            calScore.isCompeletTheLevel = true;
        }
        else
        {
            askToBuy_lose(0);
        }
    }

    public void askToBuy_lose(int type)
    {
        soundControl.changeBGVolume(0.0f);
        Debug.Log("galsara ---------------- lose : " + type);
        calScore.gameUICtrl.showPurchesOnLose(type);
    }

    public IEnumerator loseGame()
    {
        // While the board is busy, this waits 1s, starts a fresh copy and ends, so the check
        // repeats until it settles. It then slides the board 20 units left over 0.4s and shows the
        // lose UI 0.2s later.
        if(judgeIsWait(false))
        {
            yield return new WaitForSeconds(1);
            StartCoroutine(loseGame()); 
            yield break;
        }
        Vector3 pos = calControl.transform.position;
        iTween.MoveTo(calControl.gameObject, pos + new Vector3(-20, 0, 0), 0.4f);
        soundControl.changeBGVolume(0.0f);
        soundControl.playLoseGame();
        calScore.isCompeletTheLevel = true;
        yield return new WaitForSeconds(0.2f);
        calScore.gameUICtrl.winOrLoseShow(false);
        UmengStatistics.FailLevel((calControl.level + 1).ToString());
    }

    public bool judgeIsWait(bool isClear)
    {
        // Busy means a link removal is in progress, the procedure is not finished, tiles are
        // moving, any column is refreshing or missing, or the repeat-refresh list is non-empty.
        if (calControl.isLinking_Remove || !calProcedure.judgeIsOver())
        {
            return true;
        }
        if (calControl.judgeIsMoving())
            return true;
        for (int i = 0; i < calControl.M; i ++)
        {
            if(calControl.isRefreshing_i[i] || calControl.isMissing_i[i])
            {
                Debug.Log(" --------------------------------------------------------- wait for ismissing or isrefreshing !");
                return true; 
            }
        }
        if (calControl.judgeIsRepeatRefresh().Count != 0)
            return true;
        // With isClear true, this call can also start a pending special through clearUpSpet,
        // counting as busy while one fires.
        if(isClear)
            return clearUpSpet();
        return false;
    }

    void playSound()
    {
        soundControl.playBGMusic(calControl.level);

    }

    public void changeEnergy()
    {
        // Adds one energy only while the level is unfinished, energy is not infinite and no win
        // has added any. On timed levels this needs isSilder false; on move levels it needs
        // integral 0.
        if (!calScore.isLose && !calScore.isWin && !calScore.isCompeletTheLevel)
        {
            if (GlobeData_UI.GetInstance.pullIntData(KeyType.ENERGY_INFINITE) == 0)
            {
                if (!iswinToAddEnergy)
                {
                    if(calScore.isTime)
                    {
                        if (!calScore.calCondition.isSilder)
                        {
                            GlobeData_UI.GetInstance.changeIntData(KeyType.ENERGY, 1);
                            DontDestroyObj.ddo.toCheckInternetTime();
                        }
                    }
                    else if(calScore.integral == 0)
                    {
                        GlobeData_UI.GetInstance.changeIntData(KeyType.ENERGY, 1);
                        DontDestroyObj.ddo.toCheckInternetTime();
                    }
                }
            }
        }
    }
}
