/*
 * Open shows the TurnTableWin window as a first-level popup.
 */
using UnityEngine;



public class OpenTurnTable : MonoBehaviour {
    
    public void Open()
    {
        UIManager.Instance.ShowPopup1(WindowName.TurnTableWin);
    }
}
