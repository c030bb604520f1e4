/*
 * Click handler that opens the sale popup, first reporting tutorial step 1003 if a first-time
 * PlayWin is showing.
 */
using UnityEngine;

public class SaleGiftClick : MonoBehaviour {

    void OnClick()
    {
        if (UIManager.Instance.currentWin.winName == WindowName.PlayWin && ((PlayWin)UIManager.Instance.currentWin).isFirst)
        {
            FlurryManager.TutorialPass(1003);
        }

        UIManager.Instance.ShowPopup1(WindowName.SaleWin);
    }


}
