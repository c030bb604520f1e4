/*
 * Plays the shared button-click sound when OnClick is sent to this GameObject.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour
{

    void OnClick()
    {
        AudioManager.Instance.ButtonClick();
    }

}
