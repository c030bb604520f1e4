/*
 * Shop window with coin, gem and prop pages placed side by side in a PageView. On the first
 * opening the page prefabs are loaded from Resources and spaced one interval apart; later openings
 * reuse them. GlobalData.ShopPageIdx, when not -1, chooses the starting page, which lets other
 * screens open the shop on a given page. The background is hidden in the UI scene, and Back
 * returns to the previous window.
 */
using UnityEngine;
//============================================
//ShopWin 显示
//============================================

/// <summary>
/// 商店界面显示
/// </summary>
public class Shop : WindowBase
{

    /// <summary>
    /// Page indices into pages and pageView; StartProp uses PropIndex to open the shop on the prop
    /// page.
    /// </summary>
    public const int CoinIndex = 0;
    public const int JewIndex = 1;
    public const int PropIndex = 2;

    [SerializeField]
    private PageView pageView;

    public GameObject[] pages;

    public PageBottom pageBottom;

    public GameObject bg;

    /// <summary>
    /// 商店界面隐藏
    /// </summary>
    public override void Hide()
    {
        UIManager.Instance.HideWindow(WindowName.Head);
        this.gameObject.SetActiveRecursively(false);

    }


    /// <summary>
    /// 商店界面显示
    /// </summary>
    public override void Show()
    {
        UIManager.Instance.ShowWindow(WindowName.Head);
        this.gameObject.SetActiveRecursively(true);

        pageBottom.Show();

        // Unity serializes this public array as empty rather than null, so both cases count as not
        // yet loaded.
        if (pages == null || pages.Length == 0)
        {
            LoadPages();
            if (GlobalData.ShopPageIdx != -1)
            {
                // On first load the index is only assigned and takes effect through pageView.Show
                // below; later openings move with SetPage.
                pageView.currentPageIdx = GlobalData.ShopPageIdx;
            }
        }
        else
        {
            if (GlobalData.ShopPageIdx != -1)
            {
                pageView.SetPage(GlobalData.ShopPageIdx);
            }
        }

        pageView.Show();

        if (SceneManager.isUIScene)
        {
            bg.active = false;
        }
    }

    public void ShowCoin()
    {
        pageView.SetPage(CoinIndex);
    }


    public void ShowGem()
    {
        pageView.SetPage(JewIndex);
    }

    public void ShowItem()
    {
        pageView.SetPage(PropIndex);
    }



    /// <summary>
    /// ESC退出键
    /// </summary>
    public override void OnEscape()
    {
        Back();
    }



    private void LoadPages()
    {
        pages = new GameObject[3];

        GameObject coinPage = Resources.Load("UI/CoinPage") as GameObject;
        // Pages go at x = 0, interval and 2 * interval, in the same order as CoinIndex, JewIndex
        // and PropIndex.
        pages[CoinIndex] = NGUITools.AddChild(pageView.gameObject, coinPage);

        GameObject jewPage = Resources.Load("UI/JewPage") as GameObject;
        pages[JewIndex] = NGUITools.AddChild(pageView.gameObject, jewPage);
        TransformHelp.SetLocalPositionX(pages[JewIndex].transform, pageView.interval);

        GameObject propPage = Resources.Load("UI/PropPage") as GameObject;
        pages[PropIndex] = NGUITools.AddChild(pageView.gameObject, propPage);
        TransformHelp.SetLocalPositionX(pages[PropIndex].transform, pageView.interval*2);
    }


    public void Back()
    {
        UIManager.Instance.JumpToPreWin();
    }
}
