/*
 * Exit confirmation popup that also manages a small Android ad: enabling the window asks
 * AndroidController to show the ad, and hiding the window closes it if visible. Update polls
 * whether the ad is visible, moving the upper and lower parts apart while it is and back together
 * when it is not. The showing flag makes each layout apply once per change. Yes sets an alarm and
 * quits; No and Escape close the popup.
 */
using UnityEngine;

public class ExitWin : WindowBase{

    public Transform upObj;
    public Transform lowerObj;
    public bool showing;

	public override void Hide() {
		gameObject.SetActiveRecursively(false);
        if (AndroidController.isFullScreenSmallShowing())
        {
            AndroidController.hideExitSmall();
        }
	}
	
	public override void Show() {
		gameObject.SetActiveRecursively(true);
	}

    public void OnEnable()
    {
        AndroidController.showExitSmall();
    }
    public override void OnEscape() {
        UIManager.Instance.ClosePopup1();
    }
	
	void Update(){
        if (!showing && AndroidController.isFullScreenSmallShowing())
        {
            showing = true;
            ShowWithAd();
        }
        if (showing && !AndroidController.isFullScreenSmallShowing())
        {
            showing=false;
            ShowWithoutAd();
        }
	}

    private void ShowWithAd()
    {
        upObj.localPosition = new Vector3(0, 205f,0);
        lowerObj.localPosition = new Vector3(0, -185f,0);
    }

    private void ShowWithoutAd()
    {
        upObj.localPosition = new Vector3(0, 80f,0);
        lowerObj.localPosition = new Vector3(0, -50f,0);
    }
	
	public void YesBtOnClick () {
		AlarmManager.SetAlarm();
		Application.Quit();
	}
	
	public void NoBtOnClick () {
		UIManager.Instance.ClosePopup1();
	}

    public void MoregameBtOnClick()
    {
        AndroidController.showMoreGames();
    }
}
