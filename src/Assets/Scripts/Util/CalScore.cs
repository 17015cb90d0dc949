/*
 * Keeps one shared, lazily created record of the current level's rules and progress. setTasks
 * resets state through inIt, then reads the row for curLevel from CSVDataInfo. From that row it
 * fills the move or time limit, the three star thresholds, and the remaining count for each task,
 * stored in a Hashtable under the key_ strings. During play, addScore raises integral and
 * starNumber, cutMoveCount spends a move and runs the per-move task hooks, and HashAdd lowers a
 * task counter. All three call into calCondition or calControl, which must be assigned before they
 * run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 计分，判断游戏输赢，任务完成情况
/// </summary>
public class CalScore
{
    /// <summary>
    /// Only GetInstance creates an instance, on its first read, so every caller shares the same
    /// fields and per-level state has to be reset by setTasks rather than by building a new object.
    /// </summary>
    private CalScore() { }
    private static CalScore cal = null;
    public static CalScore GetInstance
    {
        get
        {
            if (cal == null)
            {
                cal = new CalScore();
            }
            return cal;
        }
    }

    /// <summary>
    /// Reads and writes the static maxLevel field; inIt leaves it untouched, so it carries across
    /// levels.
    /// </summary>
    public int MaxLevel
    {
        get
        {
            return maxLevel;
        }
        set
        {
            maxLevel = value;
        }
    }

    /// <summary>
    /// Fixed key strings used both as Hashtable keys in taskHashOld and as entries in
    /// task_key_list; HashAdd callers must pass the same string for a counter to change.
    /// </summary>
    public readonly string key_bingkuai = "ice1";
    public readonly string key_muxiangzi = "qiang1";
    public readonly string key_hengshu = "hengshu";
    public readonly string key_baozha = "baozha";
    public readonly string key_zuanshi = "zuanshi";
    /// <summary>
    /// Task codes 7 and 8 both count under this one key, so their amounts are summed into a single
    /// counter.
    /// </summary>
    public readonly string key_xiaoji_boy = "haozi";
    public readonly string key_laolong = "longzi";
    public readonly string key_zhadan = "zhadan";

    /// <summary>
    /// Keys for the colour tasks, codes 9 to 14 in setTasks; key_earth goes with code 16.
    /// </summary>
    public readonly string key_red = "red";
    public readonly string key_orange = "orange";
    public readonly string key_yellow = "yellow";
    public readonly string key_green = "green";
    public readonly string key_cyan = "cyan";
    public readonly string key_blue = "blue";
    public readonly string key_earth = "earth";

    public bool isMobilePlatform;
    public int curLevel;
    private static int maxLevel;

    public int bossLevel;
    public bool isBossLevel;

    /// <summary>
    /// Chooses which limit cutMoveCount spends: when false, each call lowers totalMoveCount.
    /// setTasks sets it only when the limit list holds a 0 or a 1, and inIt does not reset it, so a
    /// level with neither keeps the previous level's value.
    /// </summary>
    public bool isTime;
    public int totalMoveCount;
    public int totalTime;

    public bool isIntegralTask;
    public bool isXiaoJi;
    public bool isProZhaDan;
    /// <summary>
    /// Parsed from the level's zhadan column; only its first entry becomes a task counter.
    /// </summary>
    public int[] task_zhadan_int;
    public int task_boy_girl_int;
    public bool isChangeSelf;
    public int[] task_changeSelf_int;

    public bool isPasswordDoor;

    public bool isFindTarget;

    public bool isBoss;

    /// <summary>
    /// Score for this level and the stars earned so far, 0 to 3; inIt zeroes both, and addScore
    /// raises starNumber but never lowers it.
    /// </summary>
    public int integral;
    public int starNumber;

    public bool isStart, isWin, isLose, isWaiting;
    public bool isBoomed;
    public bool isGetResult;
    public bool isCompeletTheLevel;

    public CalControl calControl;
    public CalLimitCondition calCondition;
    public GameUICtrl gameUICtrl;

    public Camera camera_uieffect;
    public Camera camera_ui;
    public Camera camera_scene;
    //点击在每一步都没有完成，用于产生提示
    public int completeTaskStep;

    //任务描述信息
    public string taskExplain;

    /// <summary>
    /// Remaining count per task key. Values are stored boxed and read back through ToString and
    /// int.Parse, so each must be an integer.
    /// </summary>
    public Hashtable taskHashOld = new Hashtable();
    public Hashtable taskHashNew = new Hashtable();
    /// <summary>
    /// Task keys in the order the level's task list named them, with no repeat for the shared
    /// key_xiaoji_boy.
    /// </summary>
    public List<string> task_key_list = new List<string>();

    public List<string> mt_times_list = new List<string>();
    /// <summary>
    /// Score needed for one, two and three stars, filled by setTasks from RequireIntegral,
    /// RequireIntegral2 and RequireIntegral3.
    /// </summary>
    public int[] integral_123 = new int[3];

    public int time_energy = 30 * 60;//体力时间点为30分钟

    //boss信息
    public List<BossParms> bossParmsList = new List<BossParms>();

    private CSVDataInfo csvData = CSVDataInfo.GetInstance;

    /// <summary>
    /// Adds to integral, then checks the thresholds from the highest down. Only one branch runs per
    /// call, so a jump past two thresholds lands straight on the higher star: with thresholds 100,
    /// 200 and 300 and integral 0, adding 250 sets starNumber to 2, and adding 60 more reaches 310
    /// and sets 3. The starNumber &lt; n tests stop a branch from firing again once that star is
    /// held.
    /// </summary>
    public void addScore(int addIntegral)
    {
        integral = integral + addIntegral;
        if (integral >= integral_123[2] && starNumber < 3)
        {
            starNumber = 3;
            //对有积分的要求进行特殊判断并处理，有星星的直接判断游戏胜利
            if (isIntegralTask && !isGetResult)
            {
                // Reaching three stars ends a score-only level at once; isGetResult, cleared by
                // inIt, keeps this from running again once a result exists.
                calControl.winOrLost.getResult();
            }
        }
        else if (integral >= integral_123[1] && starNumber < 2)
        {
            starNumber = 2;
        }
        else if (integral >= integral_123[0] && starNumber < 1)
        {
            starNumber = 1;
        }
        // Runs on every call, even when no star changed, so calCondition hears of every addition.
        calCondition.updateIntegral();
    }

    /// <summary>
    /// 读取关卡配表，获取两个任务临界点限制
    /// </summary>
    public void setTasks()
    {
        // Clears the previous level's counters, lists and flags first. Without it, Hashtable.Add
        // below would throw on keys left from an earlier level, and old boss and rush entries
        // would pile up.
        inIt();
        Debug.Log("galsara ----- --------------- ---------- curLevel : " + curLevel);

        // limitCondition and Condition are parallel '|' lists: code 0 pairs with a time amount,
        // code 1 with a move amount, and other codes are skipped. Condition needs at least as many
        // entries. For "0|1" with "60|20", totalTime is 60 and totalMoveCount is 20, and isTime
        // ends false because the later code wins.
        string limitC = csvData.LvlInfo[curLevel].limitCondition;
        string quantity = csvData.LvlInfo[curLevel].Condition;

        string[] limitCondition = limitC.Split('|');
        string[] condition = quantity.Split('|');

        for (int i = 0; i < limitCondition.Length; i++)
        {
            if (limitCondition[i] == "0")
            {
                totalTime = int.Parse(condition[i]);
                isTime = true;
                Debug.Log("limitcondition time : " + totalTime);
            }
            else if (limitCondition[i] == "1")
            {
                totalMoveCount = int.Parse(condition[i]);
                isTime = false;
                Debug.Log("limitcondition movecount : " + totalMoveCount);
            }
        }

        integral_123[0] = CSVDataInfo.GetInstance.LvlInfo[curLevel].RequireIntegral;
        integral_123[1] = CSVDataInfo.GetInstance.LvlInfo[curLevel].RequireIntegral2;
        integral_123[2] = CSVDataInfo.GetInstance.LvlInfo[curLevel].RequireIntegral3;

        // The task column is a '|' list of codes, each handled in turn below; codes with no branch
        // add nothing. Apart from 7 and 8, a code may appear at most once, since Hashtable.Add
        // throws on a key already present.
        string task = csvData.LvlInfo[curLevel].task;

        string[] tasks = task.Split('|');

        for (int i = 0; i < tasks.Length; i++)
        {
            if (tasks[i] == "1")//冰块
            {
                taskHashOld.Add(key_bingkuai, csvData.LvlInfo[curLevel].bingkuai);
                task_key_list.Add(key_bingkuai);
                // taskExplain takes the text of the last code that sets it; codes 15, 17 and 19
                // leave it as it was.
                taskExplain = csvData.TextInfosLanguage[24];
                Debug.Log("bingkuai : " + csvData.LvlInfo[curLevel].bingkuai);
            }
            else if (tasks[i] == "7")
            {
                // Merges with an earlier code 8 under the same key: xiaoji_boy 3 after xiaoji_girl
                // 2 gives a counter, and task_boy_girl_int, of 5.
                if (taskHashOld.ContainsKey(key_xiaoji_boy))
                {
                    int boyGirl = csvData.LvlInfo[curLevel].xiaoji_boy + int.Parse(taskHashOld[key_xiaoji_boy].ToString());
                    taskHashOld[key_xiaoji_boy] = boyGirl;
                    task_boy_girl_int = boyGirl;
                }
                else
                {
                    taskHashOld.Add(key_xiaoji_boy, csvData.LvlInfo[curLevel].xiaoji_boy);
                    task_boy_girl_int = csvData.LvlInfo[curLevel].xiaoji_boy;
                }
                if (!task_key_list.Contains(key_xiaoji_boy))
                {
                    task_key_list.Add(key_xiaoji_boy);
                }
                Debug.Log("mouse : " + csvData.LvlInfo[curLevel].xiaoji_boy);
                isXiaoJi = true;
                taskExplain = csvData.TextInfosLanguage[24];
            }
            else if (tasks[i] == "8")
            {
                // Same merge as code 7, adding xiaoji_girl instead.
                if (taskHashOld.ContainsKey(key_xiaoji_boy))
                {
                    int boyGirl = csvData.LvlInfo[curLevel].xiaoji_girl + int.Parse(taskHashOld[key_xiaoji_boy].ToString());
                    taskHashOld[key_xiaoji_boy] = boyGirl;
                    task_boy_girl_int = boyGirl;
                }
                else
                {
                    taskHashOld.Add(key_xiaoji_boy, csvData.LvlInfo[curLevel].xiaoji_girl);
                    task_boy_girl_int = csvData.LvlInfo[curLevel].xiaoji_girl;
                }
                if (!task_key_list.Contains(key_xiaoji_boy))
                {
                    task_key_list.Add(key_xiaoji_boy);
                }
                Debug.Log("mouse : " + csvData.LvlInfo[curLevel].xiaoji_girl);
                isXiaoJi = true;
                taskExplain = csvData.TextInfosLanguage[24];
            }
            else if (tasks[i] == "9")
            {
                taskHashOld.Add(key_red, csvData.LvlInfo[curLevel].red);
                task_key_list.Add(key_red);
                Debug.Log("red : " + csvData.LvlInfo[curLevel].red);
                taskExplain = csvData.TextInfosLanguage[23];
            }
            else if (tasks[i] == "10")
            {
                taskHashOld.Add(key_orange, csvData.LvlInfo[curLevel].orange);
                task_key_list.Add(key_orange);
                Debug.Log("orange : " + csvData.LvlInfo[curLevel].orange);
                taskExplain = csvData.TextInfosLanguage[23];
            }
            else if (tasks[i] == "11")
            {
                taskHashOld.Add(key_yellow, csvData.LvlInfo[curLevel].yellow);
                task_key_list.Add(key_yellow);
                Debug.Log("yellow : " + csvData.LvlInfo[curLevel].yellow);
                taskExplain = csvData.TextInfosLanguage[23];
            }
            else if (tasks[i] == "12")
            {
                taskHashOld.Add(key_green, csvData.LvlInfo[curLevel].green);
                task_key_list.Add(key_green);
                Debug.Log("green : " + csvData.LvlInfo[curLevel].green);
                taskExplain = csvData.TextInfosLanguage[23];
            }
            else if (tasks[i] == "13")
            {
                taskHashOld.Add(key_cyan, csvData.LvlInfo[curLevel].cyan);
                task_key_list.Add(key_cyan);
                Debug.Log("cyan : " + csvData.LvlInfo[curLevel].cyan);
                taskExplain = csvData.TextInfosLanguage[23];
            }
            else if (tasks[i] == "14")
            {
                taskHashOld.Add(key_blue, csvData.LvlInfo[curLevel].blue);
                task_key_list.Add(key_blue);
                Debug.Log("blue : " + csvData.LvlInfo[curLevel].blue);
                taskExplain = csvData.TextInfosLanguage[23];
            }
            else if (tasks[i] == "15")
            {
                // The zhadan column is its own '|' list of integers, so "4|10" gives
                // task_zhadan_int {4, 10} and a counter of 4. A first entry of 0 adds no counter,
                // but isProZhaDan is still set, so cutMoveCount still calls prozhadan on each
                // move.
                string zhadan = csvData.LvlInfo[curLevel].zhadan;

                string[] zhadans = zhadan.Split('|');

                int len = zhadans.Length;

                task_zhadan_int = new int[len];

                for (int j = 0; j < len; j++)
                {
                    task_zhadan_int[j] = int.Parse(zhadans[j]);
                }
                if (task_zhadan_int[0] != 0)
                {
                    taskHashOld.Add(key_zhadan, task_zhadan_int[0]);
                    task_key_list.Add(key_zhadan);
                }
                isProZhaDan = true;
                Debug.Log("zhadan : " + csvData.LvlInfo[curLevel].zhadan);
            }
            else if (tasks[i] == "16") //泥巴
            {
                taskHashOld.Add(key_earth, csvData.LvlInfo[curLevel].watu);
                task_key_list.Add(key_earth);
                Debug.Log("watu : " + csvData.LvlInfo[curLevel].watu);
                taskExplain = csvData.TextInfosLanguage[24];
            }
            else if (tasks[i] == "17") //改变
            {
                // bianse is parsed the same way into task_changeSelf_int. No counter is added, so
                // this task alone leaves the level score-only below.
                string bianse = csvData.LvlInfo[curLevel].bianse;

                string[] bianses = bianse.Split('|');

                int len = bianses.Length;
                task_changeSelf_int = new int[len];
                for (int j = 0; j < len; j++)
                {
                    task_changeSelf_int[j] = int.Parse(bianses[j]);

                }
                isChangeSelf = true;

                Debug.Log("galsara ...  changeSelf : ");
            }
            else if (tasks[i] == "18")
            {
                string task_rush = csvData.LvlInfo[curLevel].rush;
                Debug.Log(" ------------task_rush :" + task_rush);
                // rush holds 1-based colour numbers: "1|6" adds Red, then Blue, to mt_times_list.
                // An empty value or "0" adds none, and isFindTarget is set either way.
                string[] colorTags = { "Red", "Orange", "Yellow", "Green", "Cyan", "Blue" };
                if (task_rush != string.Empty && task_rush != "0")
                {
                    Debug.Log("debug ------------ ");
                    string[] rushs = task_rush.Split('|');
                    for (int j = 0; j < rushs.Length; j++)
                    {

                        mt_times_list.Add(colorTags[int.Parse(rushs[j]) - 1]);
                        Debug.Log(mt_times_list[0]);
                    }
                }
                isFindTarget = true;
                taskExplain = csvData.TextInfosLanguage[49];
            }
            else if (tasks[i] == "19")
            {
                string parms = csvData.LvlInfo[curLevel].boss;
                string[] bossPs = parms.Split('/');
                if (bossPs.Length != 2)
                {
                    Debug.LogWarning("parms ----- is error !");
                    // The boss value must be "type/entries" with exactly one '/'. Otherwise break
                    // leaves the whole task loop, not just this branch, so codes after 19 in the
                    // list are not handled. For "X/3)2|5", the list gets (3, 2) and (5, 1), and
                    // the static BossParms.typeString becomes "X".
                    break;
                }
                BossParms.typeString = bossPs[0];
                string[] bossPsD = bossPs[1].Split('|');
                for (int j = 0; j < bossPsD.Length; j++)
                {
                    BossParms bp = new BossParms();
                    string[] bossPsDD = bossPsD[j].Split(')');
                    // An entry with more than one ')' is skipped on its own; a bare index gets a
                    // count of 1.
                    if (bossPsDD.Length > 2)
                    {
                        Debug.LogWarning("boss parms ----- is error !");
                        continue;
                    }
                    bp.index = int.Parse(bossPsDD[0]);
                    if (bossPsDD.Length == 1)
                    {
                        bp.count = 1;
                    }
                    else
                    {
                        bp.count = int.Parse(bossPsDD[1]);
                    }
                    bossParmsList.Add(bp);
                }
                isBoss = true;
                Debug.Log("is boss : " + parms);
            }
        }

        // A level counts as score-only when no task added a counter and it is not find-target.
        // Tasks 17, 19 and 15 with a first entry of 0 add no counter, so a level with only those
        // is score-only too, and addScore can then end it at three stars.
        if (taskHashOld.Count != 0)
        {
            isIntegralTask = false;
        }
        else if (!isFindTarget)
        {
            isIntegralTask = true;
            taskExplain = csvData.TextInfosLanguage[24];
        }
       
        // Makes taskHashNew the same Hashtable object as taskHashOld, so changes made through
        // either name show in both, and the starting counts are not kept apart.
        taskHashNew = taskHashOld;
    }

    /// <summary>
    /// Resets the per-level state that setTasks rebuilds. curLevel, maxLevel, isTime,
    /// task_boy_girl_int, task_zhadan_int, task_changeSelf_int and taskExplain are not touched
    /// here, so setTasks must overwrite any of them that the new level relies on.
    /// </summary>
    private void inIt()
    {
        taskHashOld.Clear();
        taskHashNew.Clear();
        task_key_list.Clear();

        mt_times_list.Clear();

        bossParmsList.Clear();

        totalMoveCount = 0;
        totalTime = 0;

        completeTaskStep = 0;

        integral = 0;

        isStart = false;
        isWin = false;
        isLose = false;

        isGetResult = false;
        isWaiting = false;

        isXiaoJi = false;

        isProZhaDan = false;

        isChangeSelf = false;

        isBoomed = false;

        isPasswordDoor = false;

        isIntegralTask = false;

        isFindTarget = false;

        isBoss = false;

        starNumber = 0;
    }

    /// <summary>
    /// 减少可以移动次数  limitcondition 为 1 时
    /// </summary>
    public void cutMoveCount()
    {
        // Only a move-limited level spends a move, clamped at 0. Going from 6 to 5 runs the
        // five-left calls once, since the test is equality, and reaching 0 runs the end handling.
        // A call already at 0 leaves the count at 0 and runs the end handling again.
        if (!isTime)
        {
            totalMoveCount = totalMoveCount - 1 >= 0 ? totalMoveCount - 1 : 0;
            calCondition.updateTimeOrStep();
            if (totalMoveCount == 5)
            {
                calCondition.startPrompTools();
                calControl.soundControl.playBG_Limit(1.0f, true);
                calCondition.animS.startAnimation(true, 1.0f, 1, 2.0f);
                calCondition.change5Left();
            }
            if (totalMoveCount <= 0)
            {
                //程序暂停，停止接受滑动信息
                calCondition.setpOrTimeOver();
                calCondition.animS.restoreOldState();
            }
        }
        // These hooks run on each move whatever the limit type, each only when setTasks enabled
        // its task.
        if (isProZhaDan)
        {
            calControl.prozhadan.calMoveCout();
        }
        if (isChangeSelf)
        {
            calControl.controlChangeSelf.cutDownCount();
        }
        if (isXiaoJi)
        {
            calControl.xiaoji.judgeIsProudce();
        }
        if (isFindTarget)
        {
            calControl.findTarget.isAuto = false;
        }
        // completeTaskStep counts moves since a task counter last fell, and HashAdd(table, key)
        // resets it. On levels that are not score-only, a prompt starts at the 8th, 16th and every
        // further eighth such move.
        if (!isIntegralTask)
        {
            completeTaskStep++;
            if (completeTaskStep > 0 && completeTaskStep % 8 == 0)
            {
                calCondition.startPrompTools();
            }
        }
    }

    /// <summary>
    /// Lowers one task counter by one, clamped at 0, and ignores keys the table lacks. It resets
    /// completeTaskStep and tells calCondition which key changed. It calls checkTask when the count
    /// reaches 0: a count of 1 becomes 0 and triggers the check, and a further call at 0 stays 0
    /// and triggers it again.
    /// </summary>
    public void HashAdd(Hashtable table, string key)
    {
        if (!table.ContainsKey(key))
        {
            return;
        }
        int leftCount = int.Parse(table[key].ToString());
        leftCount--;
        leftCount = leftCount < 0 ? 0 : leftCount;
        table[key] = leftCount;

        completeTaskStep = 0;

        calCondition.updateOneTask(key);

        if (leftCount == 0)
        {
            calCondition.checkTask();
        }
    }
    /// <summary>
    /// Adds count, which may be negative, to one counter and clamps at 0: 3 with -5 gives 0. Unlike
    /// the other overload, it leaves completeTaskStep alone and never calls checkTask, even when
    /// the counter reaches 0.
    /// </summary>
    public void HashAdd(Hashtable table, string key, int count)
    {
        if (!table.ContainsKey(key))
        {
            return;
        }
        int leftCount = int.Parse(table[key].ToString());
        leftCount += count;
        leftCount = leftCount < 0 ? 0 : leftCount;
        table[key] = leftCount;

        calCondition.updateOneTask(key);
    }
}
