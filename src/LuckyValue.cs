/*
 * ShowInfo opens PopupWin as a second-level popup when tapped.
 */
using UnityEngine;

public class LuckyValue : MonoBehaviour {
    public UISprite	progress;
    
    public void ShowInfo()
    {
        UIManager.Instance.ShowPopup2(WindowName.PopupWin);
    }
}
