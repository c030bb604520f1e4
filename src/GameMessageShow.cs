/*
 * Shows a knockout countdown and a timed info message on two labels.
 */
using UnityEngine;

public class GameMessageShow : MonoBehaviour {
    public UILabel gameInfoLabel;
    public UILabel gameTimeLabel;

    #region knockout
    public void ShowKnockOutTime(int seconds)
    {
        gameTimeLabel.enabled = true;
        // Pads to two digits; for example, 5 shows as 05.
        gameTimeLabel.text = string.Format("{0:00}", seconds);
    }

    public void HideKnockOutTime()
    {
        gameTimeLabel.enabled = false;
    }
#endregion
    /// <summary>
    /// Cancels any pending hide first so a new message gets its full time; a time of zero or less
    /// keeps the message up until HideGameInfo is called.
    /// </summary>
    public void ShowGameInfo(string str,float time = 3f)
    {
        CancelInvoke("HideGameInfo");
        gameInfoLabel.enabled = true;
        gameInfoLabel.text = str;
        if (time > 0)
        {
            Invoke("HideGameInfo", time);
        }
    }

    public void HideGameInfo()
    {
        gameInfoLabel.enabled = false;
    }
}
