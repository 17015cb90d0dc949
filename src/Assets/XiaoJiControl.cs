/*
 * Decides when a boy tile should be produced for a level task. xiaoji_boy counts tiles produced,
 * missBoyCount counts pending requests, and isBoy is the flag read elsewhere. judgeIsProudce
 * raises isBoy once moveCount reaches f_fall, and produceBoy records each tile produced.
 */
using UnityEngine;

public class XiaoJiControl : MonoBehaviour 
{
    //只适用于 任务是一种 生成的情况
    private int xiaoji_boy;
    private int missBoyCount;
    [HideInInspector]
    public bool isBoy;
    private int f_fall;
    private int moveCount;
    private CalScore calScore = CalScore.GetInstance;
    public void inIt()
    {
        xiaoji_boy = 0;
        missBoyCount = 0;
        isBoy = false;
        initStep(0);
    }
    public void checkBoy()
    {
        if (calScore.taskHashNew.ContainsKey(calScore.key_xiaoji_boy))
        {
            if(xiaoji_boy < calScore.task_boy_girl_int)
            {
                isBoy = true;
                missBoyCount++;
                return;
            }
        }
        else calScore.isXiaoJi = false;
        isBoy = false;
    }
    public void produceBoy()
    {
        missBoyCount --;
        xiaoji_boy ++;
        if (missBoyCount <= 0 || xiaoji_boy >= calScore.task_boy_girl_int)
        {
            missBoyCount = 0;
            isBoy = false;
        }
    }
    public void judgeIsProudce()
    {
        moveCount++;
        // With a target of 2 and exactly 7 moves left, f_fall becomes 0 so the next check triggers
        // at once.
        if(calScore.task_boy_girl_int == 2 && calScore.totalMoveCount == 7)
        {
            f_fall = 0;
        }
        if (moveCount >= f_fall && xiaoji_boy < calScore.task_boy_girl_int)
        {
            if (calScore.taskHashNew.ContainsKey(calScore.key_xiaoji_boy))
            {
                isBoy = true;
                initStep(1);
            }
            else calScore.isXiaoJi = false;
        }
    }
    private void initStep(int type)
    {
        moveCount = 0;
        if(calScore.task_boy_girl_int == 2)
        {
            f_fall = calScore.totalMoveCount;
        }
        else if(calScore.task_boy_girl_int == 1)
        {
            Debug.Log("isone boy");
        }
        else
        {
            // Example: a target of 3 with 20 moves gives an initial f_fall of 20 / 2 + 3 = 13;
            // each later reset halves it with integer division, to 6.
            if (type == 0) f_fall = calScore.totalMoveCount / (calScore.task_boy_girl_int - 1) + 3;
            else f_fall /= (calScore.task_boy_girl_int - 1);
        }
    }
}
