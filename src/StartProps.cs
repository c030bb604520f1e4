/*
 * Refreshes all StartProp buttons at once, and Continue moves on without a prop through
 * GameManager.OnStartPropSelect.
 */
using UnityEngine;

/// <summary>
/// 游戏内物品
/// </summary>
public class StartProps : MonoBehaviour
{

    public StartProp[] props;

    public void Show()
    {
        foreach (StartProp prop in props)
        {
            prop.Show();
        }
    }


    public void Continue()
    {
        GameManager.Instance.OnStartPropSelect();
    }
}
