/*
 * Handles props for the player's car. In Start it hooks the optional prop button to
 * UseCurrentProp. Once racing has started, Update retries each frame to register the prop and
 * skill handlers with the game UI window, and disables itself on the frame after that succeeds.
 * The speed-up overrides add motion blur on the main camera and a fire effect on top of the base
 * behaviour.
 */
using UnityEngine;

public class PlayerPropsController : PropsController
{
    #region variate
    public ButtonBase propButton;

    bool hasRegisterButton;
    #endregion 
    
    public override void Start() {
        base.Start();

        if (propButton) {
            propButton.addClickMethod(new Delegate_ButtonClick(UseCurrentProp));
        }
    }

    public void Update()
    {
        if (!GameManager.Instance.startRacing)
            return;

        if (!hasRegisterButton) {
            // Registration returns false while UIManager or the GameUI window is not yet
            // available, so it is retried on every frame until it succeeds.
            hasRegisterButton = RegisterPropButton();
        }

        else {
            // Reached on the frame after registration succeeds. Disabling stops Update, so the
            // listeners are never registered twice.
            enabled = false;
        }
    }


    /// <summary>
    /// UIManagerクラスからゲーム内UIウィンドウを呼び出し、
    /// プロパティボタンへのリスナー登録を行う。
    /// </summary>
    public bool RegisterPropButton()
    {
        if (UIManager.Instance == null) { 
            return false;
        }

        // The explicit cast throws if the window registered under GameUI is not a GameUIWin.
        GameUIWin win = (GameUIWin)UIManager.Instance.GetWindow(WindowName.GameUI);
        if (win == null) {
            return false;
        }
        MyDebug.Log("[Init] RegisterPropListener");
        win.RegisterPropListener(OnPropButtonClick);
        win.RegisterSkillListener(OnSkillButtonClick);
        return true;
    }



    #region Special

    protected override void OnSpeedUp() {
        MyDebug.Log("On Speed Up player");
        base.OnSpeedUp();


        // motion blur
        if (QualityManager.CurrentQuality != Quality.Low) {
            // Assumes the main camera carries _MotionBlur. It is skipped on Low quality,
            // presumably where the effect is absent.
            var motionBlur = Camera.mainCamera.GetComponent<_MotionBlur>();
            motionBlur.EnableMotionBlur();
        }
        // fire twister flame.
        carTools.EnableFire(true);
    }
    protected override void OnSpeedUpEnd() {
        // Stops here when no boost is active, which skips both the base cleanup and the effect
        // teardown.
        if (!isSpeedUp) {
            return;
        }
        base.OnSpeedUpEnd();

        // motion blur
        if (QualityManager.CurrentQuality != Quality.Low) {
            var motionBlur = Camera.mainCamera.GetComponent<_MotionBlur>();
            motionBlur.DisableMotionBlur();
        }
        // fire twister flame.
        carTools.DisableFire(true);
    }
    #endregion
 
}
