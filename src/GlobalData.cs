/*
 * Static state shared across screens; GameData's current-level getters read SelectedLevel, and
 * GetProp reads gameType to pick its item pool.
 */
using UnityEngine;

public class GlobalData 
{
    public static int SelectedLevel = 2;
    public static int ShopPageIdx = -1;
	public static int starNum;
    public static GameType gameType = GameType.Racing;

    public static CarUpadeteType carUpdateType;

	public static CarName carName;
	
	public static WindowName startWindowName = WindowName.PlayWin;

	public static int rank = 1;

	public static bool IsInTutorial;

	public static TutorialType tutorialType;

    public static bool ShowAd = true;
}
