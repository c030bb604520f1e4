/*
 * Settings window for control type and sound. A control type is browsed by cycling currentIdx
 * through textures and showing only the matching one; it is written to PlayerData.controlType only
 * when leaving through Back, which Escape also uses. The sfx and music toggles flip the stored
 * flag, apply it to AudioManager and update their icons at once. Back goes to PlayWin in the UI
 * scene and to Pause otherwise.
 */
using UnityEngine;

/// <summary>
/// 游戏设置界面
/// </summary>
public class SettingWin : WindowBase
{

    public UITexture[] textures;

    private int currentIdx;



    public IconShow sfxIS;

    public IconShow musicIS;


    /// <summary>
    /// 换到上一个控制类型
    /// </summary>
    public void Left()
    {
        // Adding Length before subtracting keeps the index non-negative, e.g. with 3 textures 0
        // wraps to (0 + 3 - 1) % 3 = 2.
        currentIdx = (currentIdx + textures.Length - 1) % textures.Length;
        ShowTexture();
    }


    /// <summary>
    /// 换到下一个控制模式
    /// </summary>
    public void Right()
    {
        // With 3 textures, index 2 wraps to (2 + 1) % 3 = 0.
        currentIdx = (currentIdx + 1) % textures.Length;
        ShowTexture();
    }


    /// <summary>
    /// 显示当前控制模式
    /// </summary>
    public void ShowTexture()
    {
        for (int i = 0; i < textures.Length; i++)
        {
            textures[i].gameObject.active = false;
        }
        textures[currentIdx].gameObject.active = true;
    }

    public void SetTexture()
    {
        // ControlType values are used as texture indices, so value n shows textures[n]; Back casts
        // the index back the same way.
        currentIdx = (int)PlayerData.controlType;
        ShowTexture();
    }


    /// <summary>
    /// 隐藏设置界面
    /// </summary>

    public override void Hide()
    {
        UIManager.Instance.HideWindow(WindowName.Head);
        this.gameObject.SetActiveRecursively(false);
        hideFeatureView();
    }


    /// <summary>
    /// 显示设置界面
    /// </summary>

    public override void Show()
    {
        UIManager.Instance.ShowWindow(WindowName.Head);
        this.gameObject.SetActiveRecursively(true);

        SetTexture();
        sfxIS.SetIcon(PlayerData.IsSFXOn);
        musicIS.SetIcon(PlayerData.IsMusicOn);
   
        showFeatureView();
    }

    public void showFeatureView()
    {
        AndroidController.showFeatureView(FeatureViewPosType.BOTTOM_MIDDLE);
    }

    public void hideFeatureView()
    {
        AndroidController.hideFeatureView();
    }

    /// <summary>
    /// Escape退出设置界面
    /// </summary>

    public override void OnEscape()
    {
        Back();
    }


    /// <summary>
    /// 设定完退出
    /// </summary>
    public void Back()
    {
        // Only a changed index is written back, so browsing and returning to the same type leaves
        // the setting untouched.
        if (currentIdx != (int)PlayerData.controlType)
        {
            PlayerData.controlType = (ControlType)currentIdx;
        }

        if (SceneManager.isUIScene)
        {
            UIManager.Instance.JumpToNextWin(WindowName.PlayWin);
        }
        else
        {
            UIManager.Instance.JumpToNextWin(WindowName.Pause);
        }
    }



    /// <summary>
    /// 打开/关闭音效
    /// </summary>
    public void sfx()
    {
        bool sound = !PlayerData.IsSFXOn;
        PlayerData.IsSFXOn = sound;
        AudioManager.Instance.SetSfx(sound);
        sfxIS.SetIcon(sound);
    }


    /// <summary>
    /// 打开/关闭音乐
    /// </summary>
    public void music()
    {
        bool sound = !PlayerData.IsMusicOn;
        PlayerData.IsMusicOn = sound;
        AudioManager.Instance.SetMusic(sound);
        musicIS.SetIcon(sound);
    }




}
