/*
 * Pause window: showing it also shows the shared Head window and a feature view at bottom middle,
 * and hiding reverses both. Resume, Restart and Exit hand control to GameManager; Restart and Exit
 * hide this window first, while Resume leaves that to the jump to GameUI.
 */
using UnityEngine;

public class PauseWin : WindowBase
{
	public override void Hide ()
	{
		UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively(false);
        hideFeatureView();
	}
	
	public override void Show ()
	{
		UIManager.Instance.ShowWindow(WindowName.Head);
		gameObject.SetActiveRecursively(true);
        showFeatureView();
	}
	
	public override void OnEscape ()
	{
        // The back key acts as Resume.
        Resume();
	}

	public void Resume()
	{
		MyDebug.Log("[Event] resume");
		GameManager.Instance.Resume();
		UIManager.Instance.JumpToNextWin(WindowName.GameUI);
	}

	public void Restart()
	{
		MyDebug.Log("[Event] restart");
        Hide();
        GameManager.Instance.Restart();
        FlurryManager.GamePauseRetry(GlobalData.SelectedLevel);
	}

	public void Exit()
	{
		MyDebug.Log("[Event] exit");
        Hide();
        GameManager.Instance.Exit();
	}

    public void Setting()
    {
        UIManager.Instance.JumpToNextWin(WindowName.Setting);
    }

	public void showFeatureView()
	{
		AndroidController.showFeatureView(FeatureViewPosType.BOTTOM_MIDDLE);
	}
	
	public void hideFeatureView()
	{
		AndroidController.hideFeatureView();
	}
}
