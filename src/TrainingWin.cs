using UnityEngine;

/// <summary>
/// 训练窗口
/// </summary>
public class TrainingWin : WindowBase
{


    /// <summary>
    /// 训练窗口隐藏
    /// </summary>
    public override void Hide()
    {
        // Training shares the header bar with the other menu windows.
        UIManager.Instance.HideWindow(WindowName.Head);
        this.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// 训练窗口显示
    /// </summary>
    public override void Show()
    {
        UIManager.Instance.ShowWindow(WindowName.Head);
        this.gameObject.SetActiveRecursively(true);


    }

    /// <summary>
    /// ESC退出键
    /// </summary>
    public override void OnEscape()
    {
        // Escape and Back both return to the main window.
        UIManager.Instance.JumpToNextWin(WindowName.MainWin);
    }



    /// <summary>
    /// 返回主窗口
    /// </summary>
    public void Back()
    {
        UIManager.Instance.JumpToNextWin(WindowName.MainWin);
    }
}
