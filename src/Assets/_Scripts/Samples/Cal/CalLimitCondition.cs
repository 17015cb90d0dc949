/*
 * Runs a level's countdown and task checks, and registers itself on the shared CalScore instance
 * in Start so other code reaches it through calS.calCondition. While the game is started in time
 * mode, Update takes one from the shared totalTime each second and refreshes the UI. At 15 seconds
 * it prompts tools, and from 15 down it plays the limit music and scales the view. At zero it ends
 * the round. Win or loss goes through winOrLost.getResult, and isGetResult stops a second result.
 */
using UnityEngine;
using System.Collections;

public class CalLimitCondition : MonoBehaviour {
    CalScore calS = CalScore.GetInstance;
    public AnimationScale animS;                   // 当时间过短是放大界面
    [HideInInspector]
    public bool isSilder;                          // 是否需要判断时间或次数,true表示需要
    private float time;                            // 时间计时

    public TweenAlpha tA5Left;

    void Start() {
        calS.calCondition = this;
    }
    // 时间判断
    void Update() {
        /// 计算时间
        if (calS.isStart && calS.isTime && isSilder && time < Time.time) {
            // Holds the next tick moment, so ticks follow real seconds and not frames: at
            // Time.time 10.2 the next decrement waits until 11.2.
            time = Time.time + 1;
            calS.totalTime--;

            updateTimeOrStep();  // 更新时间，还剩多少步数

            // 提示工具
            if (calS.totalTime == 15) {
                startPrompTools();
            }

            // Clamps at zero and undoes the scaling before asking for the result.
            if (calS.totalTime <= 0) {
                calS.totalTime = 0;
                animS.restoreOldState();
                setpOrTimeOver();
            } else if (calS.totalTime <= 15) {
                calS.calControl.soundControl.playBG_Limit(1.0f, true);
                animS.startAnimation(false, 1.5f, 0, 1.0f);
            }
        }
    }

    public void checkTask() {
        if (checkIsCompleteTask() && !calS.isGetResult) {
            // When a target must be found, finished tasks are not enough; the target point must
            // also be collected.
            if (!calS.isFindTarget ||
                (calS.isFindTarget && calS.calControl.findTarget.isGetPoint)) { // 是否需要找目标
                calS.calControl.winOrLost.getResult();
            }
        }
    }
    /// <summary>/// 时间或者步数没了 /// </summary>
    public void setpOrTimeOver() {
        // 如果已经得到结果就不要判断了
        if (calS.isGetResult) {
            return;
        }

        calS.isStart = false;


        StartCoroutine("getResult");
    }
    IEnumerator getResult() {
        // After the 0.5 s wait, isGetResult is checked again because a result may have been given
        // meanwhile.
        yield return new WaitForSeconds(0.5f);
        if (!calS.isGetResult) {
            calS.calControl.winOrLost.getResult();
        }
    }
    // hash表中的任务是否完成了
    public bool checkIsCompleteTask() {
        bool isComplete = true;
        for (int i = 0; i < calS.task_key_list.Count; i++) {
            if (calS.taskHashNew.ContainsKey(calS.task_key_list[i])) {
                // Counts are compared as text, so only the value "0" counts as done. Keys missing
                // from the hash table never block completion.
                if (calS.taskHashNew[calS.task_key_list[i]].ToString() != "0") {
                    isComplete = false;
                } else {
                    calS.taskHashNew.Remove(calS.task_key_list[i]);
                    calS.task_key_list.RemoveAt(i);
                    // RemoveAt shifts the next key into index i, so i steps back to check that
                    // key.
                    i -= 1;
                }
            }
        }
        return isComplete;
    }

    // 更新积分数据
    public void updateIntegral() {
        calS.gameUICtrl.updateIntegralData();
    }
    // 更新时间或剩余步数
    public void updateTimeOrStep() {
        calS.gameUICtrl.updateTimeOrStepData();
    }
    // 更新单个任务
    public void updateOneTask(string key) {
        StartCoroutine(lateUpdateTask(key));
    }
    IEnumerator lateUpdateTask(string key) {
        // Waits 0.6 s before refreshing that task's display.
        yield return new WaitForSeconds(0.6f);
        calS.gameUICtrl.updateOneTaskData(key);
    }
    // 开始提示工具
    public void startPrompTools() {
        calS.gameUICtrl.useWhichOneChooseOfTools();
    }
    /// <summary>
    /// 箭头从左往右飞
    /// </summary>
    public void change5Left() {
        if (tA5Left == null) {
            return;
        }
        StartCoroutine("changeLeft5");
    }
    IEnumerator changeLeft5() {
        tA5Left.from = 0;
        tA5Left.to = 1;
        tA5Left.style = UITweener.Style.Once;
        tA5Left.duration = 0.6f;
        tA5Left.ResetToBeginning();
        tA5Left.enabled = true;
        // The arrow fades in while it springs from x -800 to the centre, stays about a second,
        // then fades out over 0.1 s as it moves to x 800.
        tA5Left.transform.localPosition = new Vector3(-800, 0, 0);

        iTween.MoveTo(tA5Left.gameObject,
            iTween.Hash("position", new Vector3(0, 0, 0),
                  "easeType", iTween.EaseType.spring, "time", 0.5f, "islocal", true));
        yield return new WaitForSeconds(1);
        tA5Left.from = 1;
        tA5Left.to = 0;
        tA5Left.style = UITweener.Style.Once;
        tA5Left.duration = 0.1f;
        tA5Left.ResetToBeginning();
        tA5Left.enabled = true;
        iTween.MoveTo(tA5Left.gameObject,
            iTween.Hash("position", new Vector3(800, 0, 0),
                  "easeType", iTween.EaseType.spring, "time", 1, "islocal", true));
    }
}
