/*
 * Drives the scripted tutorials from static state. Each tutorial type has an ordered array of
 * display steps, plus lines of dialogue. GetShowType and GetNextStr each return the next entry for
 * GlobalData.tutorialType and advance a shared counter. InitData resets every counter and must run
 * before a tutorial starts over. Boss dialogue is picked by level and line type through
 * GetBossLine. Reading past the end of any array throws IndexOutOfRangeException.
 */
using UnityEngine;

public class TutorialData
{
    /// <summary>
    /// 教程一的显示序列
    /// </summary>
    private static TutorialShowType[] stage1Order =
    {
        TutorialShowType.ShowLine,
        TutorialShowType.ShowSteeringType,
        TutorialShowType.ShowCarMove,
        TutorialShowType.ShowLine,
        TutorialShowType.ShowSteer,
        TutorialShowType.ShowLine,
        TutorialShowType.ShowBrake, 
        TutorialShowType.ShowLine,
        TutorialShowType.GameStart
    };

    /// <summary>
    /// 教程二的显示序列
    /// </summary>
    private static TutorialShowType[] stage2Order =
    {
        TutorialShowType.ShowLine,
        TutorialShowType.ShowCar,
        TutorialShowType.ShowLine,
        TutorialShowType.ShowCarUpdateInfo,
        TutorialShowType.ShowLine,
        TutorialShowType.ShowAddDrop,
        TutorialShowType.ShowLine,
        TutorialShowType.ShowLevelUp,
        TutorialShowType.ShowLine,
        TutorialShowType.JumpLv2
    };

    /// <summary>
    /// 教程三的显示序列
    /// </summary>
    private static TutorialShowType[] stage3Order =
    {
        TutorialShowType.ShowLine,
        TutorialShowType.ShowNormalLine,
        TutorialShowType.ShowCarMove,
        TutorialShowType.ShowLine,
        TutorialShowType.ShowStartProp,
        TutorialShowType.ShowLine,
        TutorialShowType.GameStart
    };

    /// <summary>
    /// 教程4的显示序列
    /// </summary>
    private static TutorialShowType[] bossOrder =
    {
        TutorialShowType.ShowBossLine,
        TutorialShowType.GameStart
    };

    private static TutorialShowType[] matchOrder =
    {
        TutorialShowType.ShowLine,
        TutorialShowType.GameStart
    };
    /// <summary>
    /// One-based boss level numbers; GetBossLine compares each minus one with a zero-based level.
    /// </summary>
    private static int[] bossLvs = { 12, 24, 36, 48, 60 };

    /// <summary>
    /// Step counters into the order arrays. Boss, Coin and Knockout all share stage4Step.
    /// </summary>
    public static int stage1Step = 0;    //教程一的进度
    public static int stage2Step = 0;    //教程二的进度
    public static int stage3Step = 0;    //教程三的进度
    public static int stage4Step = 0;

    /// <summary>
    /// Dialogue positions in lines1, lines2 and lines3; advanced only by GetNextStr.
    /// </summary>
    private static int dialog1Indx = 0;
    private static int dialog2Indx = 0;
    private static int dialog3Indx = 0;

    public static string[] lines1 = 
        {
            "hi, here you are. shylock has bought the villigers to occupy the island. we are going to beat him!",
            "is it not familiar for you? tap the two sides of screen to turn. ",
            "is it not familiar for you? rotating screen to control vehicle steering.",
            "lower right button is the brake, hold down to back your car!",
            "remember we are auto speed up and pass post in that way."
        };
    public static string[] lines2 =
        {
            "my father has a garage which can upgrade the cars.",
            "choose the attribute you'd like to upgrade, let's upgrade the max speed now.",
            "upgrading needs parts and coins, you can get them where mentioned in the right.",
            "the parts are gifts for you, upgrade the max speed now.",
            "great! let's try our new car."
        };
    public static string[] lines3 = 
        {
            "ha ha ha, you want to stop my plan? stop dreaming!",
            "we have to beat him!!!",
            "in this level, you can choose a free prop to use. tap the blank area to skip!",
            " let's be the winner and destroy shylock's plots."
        };
    /// <summary>
    /// Three lines per boss, in the same order as bossLvs, chosen by BossLineType.
    /// </summary>
    public static string[] lines4 =
        {
            "let me test your skill!", "we can defeat shylock now!", "you need more practice.",
            "you can't defeat me.", "ok, i will help you, just this time!", "forget it!",
            "you can't run out of my hand.", "Let's save our island!", "feed my cows now!",
            "rock! rock! rock!", "what? want me to help you? ok, no problem!", "rock! rock! rock!",
            "don't waste time,the island is mine!", "oh! i will be back!", "the island is gonna be mine! ha ha ha ha!"
        };
    public static string GetBossLine(int lv, BossLineType type)
    {
        int index = 0;
        for (int i = 0; i < bossLvs.Length; ++i)
        {
            // A level that matches no boss keeps index 0, the first boss's lines.
            if (bossLvs[i] - 1 == lv)
            {
                index = i;
            }
        }
        // For lv 23 (boss level 24) index is 1, so a type with value 2 returns lines4[5].
        return lines4[index * 3 + (int)type];
    }

    /// <summary>
    /// 获取下一个显示的信息
    /// </summary>
    public static TutorialShowType GetShowType()
    {
        switch (GlobalData.tutorialType)
        {
            case TutorialType.Move:
                // Steps after the first are reported as 100 plus the step index before it is
                // incremented. Reaching step 3 reports 103; stage three below uses 200 plus the
                // step.
                if (stage1Step != 0)
                    FlurryManager.TutorialPass(stage1Step + 100);
                return stage1Order[stage1Step++];
            case TutorialType.CarUpdate:
                return stage2Order[stage2Step++];
            case TutorialType.StartProp:
                if (stage3Step != 0)
                    FlurryManager.TutorialPass(stage3Step + 200);
                return stage3Order[stage3Step++];
            case TutorialType.Boss:
                return bossOrder[stage4Step++];
            case TutorialType.Coin:
            case TutorialType.Knockout:
                // Coin and Knockout share the two-step matchOrder.
                return matchOrder[stage4Step++];
        }
        Debug.LogError("TutorialShowType");
        return TutorialShowType.ShowLine;
    }

    /// <summary>
    /// 初始化对话数据
    /// </summary>
    public static void InitData()
    {
        stage1Step = 0;    //教程一的进度
        stage2Step = 0;    //教程二的进度
        stage3Step = 0;    //教程三的进度
        stage4Step = 0;
        dialog1Indx = 0;
        dialog2Indx = 0;
        dialog3Indx = 0;
    }

    /// <summary>
    /// 获取下一段对话
    /// </summary>
    public static string GetNextStr()
    {
        // In the Move tutorial, lines1[1] is the touch-steering line and lines1[2] the tilt line.
        // Only the one matching the control type is shown, and the index jumps by two to
        // lines1[3]. With Acceleration, lines1[2] is returned and dialog1Indx becomes 3.
        if (GlobalData.tutorialType == TutorialType.Move && dialog1Indx == 1)
        {
            if (PlayerData.controlType == ControlType.Acceleration)
            {
                string line = lines1[dialog1Indx + 1];
                dialog1Indx += 2;
                return line;
            }
            else
            {
                string line = lines1[dialog1Indx];
                dialog1Indx += 2;
                return line;
            }
        }
        switch (GlobalData.tutorialType)
        {
            case TutorialType.Move:
                return lines1[dialog1Indx++];
            case TutorialType.CarUpdate:
                return lines2[dialog2Indx++];
            case TutorialType.StartProp:
                return lines3[dialog3Indx++];
            // Coin and Knockout always return one fixed line, with no counter.
            case TutorialType.Coin:
                return GetCoinLine();
            case TutorialType.Knockout:
                return GetKnockoutLine();
        }
        // Boss and any other type fall through to an empty string; boss dialogue comes from
        // GetBossLine.
        return string.Empty;
    }

    public static string GetCoinLine()
    {
        return "collect more gold coins and you will get more settlement.";
    }

    public static string GetKnockoutLine()
    {
        return "well,the last contestant will be eliminated every 15s! hurry, overtake him!";
    }
}
