/*
 * Acts as the main menu: each button jumps to a section window, Gift opens the sale popup, and
 * back or escape returns to the play window. The head bar is shown and hidden together with this
 * menu.
 */
using UnityEngine;

public class MainWin : WindowBase {

	public override void Hide ()
	{
        UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively (false);
	}
	public override void Show ()
	{
        UIManager.Instance.ShowWindow(WindowName.Head);
        gameObject.SetActiveRecursively(true);
	}

	public override void OnEscape ()
	{        
        // Escape does the same as Back.
        UIManager.Instance.JumpToNextWin(WindowName.PlayWin);
    }

    public void Back()
    {
        UIManager.Instance.JumpToNextWin(WindowName.PlayWin);
    }

    public void Mission()
    {
        UIManager.Instance.JumpToNextWin(WindowName.SelectLevelWin);
    }

    public void Shop()
    {
        UIManager.Instance.JumpToNextWin(WindowName.Shop);
    }

    public void Car()
    {
        UIManager.Instance.JumpToNextWin(WindowName.CarData);
    }

    public void Training()
    {
        UIManager.Instance.JumpToNextWin(WindowName.TrainingWin);
    }

    public void Driver()
    {
        UIManager.Instance.JumpToNextWin(WindowName.SelectCharacterWin);
    }

    public void Gift()
    {
        UIManager.Instance.ShowPopup1(WindowName.SaleWin);
    }
}
