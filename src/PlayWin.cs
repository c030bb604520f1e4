/*
 * Title window. On the first launch it only clears the first-enter flag and queues an ad for the
 * next Show. On later launches it resets the turntable price on a new day and, when a spin is free
 * and the popup has not appeared yet, opens the turntable shortly after. Play sends unfinished
 * tutorial players straight into a tutorial level scene and others to the main window.
 */
using UnityEngine;

public class PlayWin : WindowBase
{
    public UISprite redDot;

    public bool isFirst = false;

    /// <summary>
    /// Static, so the automatic turntable popup opens at most once per run even if this window is
    /// created again.
    /// </summary>
    static bool hasShowTurnTable = false;

    public void Awake()
    {
        if (PlayerData.isFirstEnter)
        {
            isFirst = true;
            PlayerData.isFirstEnter = false;
            GlobalData.ShowAd = true; 
        }
        else
        {
            if (AndroidController.IsANewDay())
            {
                PlayerData.TurnTablePrice = 0;
            }

            if(PlayerData.TurnTablePrice == 0 && !hasShowTurnTable)
            {
                // Calls TurnTable by name after a 0.2 s delay.
                Invoke("TurnTable", 0.2f);
            }
        }
    }
	
	public override void Hide ()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public override void Show ()
	{
        gameObject.SetActiveRecursively(true);
        ShowAd();
        ShowMoreGameDot();
	}

    void ShowMoreGameDot()
    {
        // The red dot shows only with a server connection, before More Games has been tapped, and
        // not on the first launch.
        if (AndroidController.IsConnectServer() && !PlayerData.HasHitMoreGame && !isFirst)
        {
            redDot.enabled = true;
        }
        else
        {
            redDot.enabled = false;
        }
    }

    void ShowAd()
    {
        if (GlobalData.ShowAd)
        {
            Debug.Log("ShowAd unity");
            AndroidController.showFullScreenSmall();
            GlobalData.ShowAd = false;
        }
    }
	
	public override void OnEscape ()
	{
		UIManager.Instance.ShowPopup1(WindowName.ExitWin);
	}
	
	public void Play()
    {
        if (isFirst)
        {
            FlurryManager.TutorialPass(1001);
        }

        if (!PlayerTutorialData.HasFinishedTutorial())
        {
            PlayerTutorialState state = PlayerTutorialData.TutorialState;

            // Tutorial state None plays level 0 and Level1 plays level 1; any other unfinished
            // state does nothing.
            if (state == PlayerTutorialState.None)
                GlobalData.SelectedLevel = 0;
            else if (state == PlayerTutorialState.Level1)
                GlobalData.SelectedLevel = 1;
            else
                return;

            SceneManager.MoveToGameScene(Singleton<GameData>.Instance.GetLevelScene(GlobalData.SelectedLevel));
        }
        else
        {
            UIManager.Instance.JumpToNextWin(WindowName.MainWin);
        }
	}

    public void Setting()
    {
        UIManager.Instance.JumpToNextWin(WindowName.Setting);
    }

    public void TurnTable()
    {
        hasShowTurnTable = true;
        UIManager.Instance.ShowPopup1(WindowName.TurnTableWin);
    }

    public void MoreGame()
    {
        AndroidController.showMoreGames();
        // The tap is recorded only when connected, so the red dot can come back if the player was
        // offline.
        if (AndroidController.IsConnectServer())
        {
            PlayerData.HasHitMoreGame = true;
        }

        ShowMoreGameDot();
    }
}
