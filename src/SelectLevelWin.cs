/*
 * Level selection window that lays out levels six per page inside a PageView. Show works out the
 * page count, creates the LevelPage objects on the first opening (later openings only re-show
 * them), then scrolls to the page holding PlayerData.NextLevelIdx. It also shows a bottom feature
 * view and may open a rating popup. LateUpdate hides the left arrow on the first page and the
 * right arrow on the last.
 */
using UnityEngine;

/// <summary>
/// 选择关卡窗口
/// </summary>
public class SelectLevelWin : WindowBase
{
    int currentPageIdx;                                        //当前页面的ID
    int pagesNumber;                                           //页面的个数    

    [SerializeField]
    private PageView pageView;

    [SerializeField]
    private GameObject pagePrefab;

    private LevelPage[] pages;

    public PageBottom pageBottom;


    public GameObject leftBtGo;


    public GameObject rightBtGo;





    /// <summary>
    /// 选关卡窗口隐藏
    /// </summary>
    public override void Hide()
    {
        UIManager.Instance.HideWindow(WindowName.Head);
        this.gameObject.SetActiveRecursively(false);

    }


    /// <summary>
    /// 选关卡窗口显示
    /// </summary>
    public override void Show()
    {

        UIManager.Instance.ShowWindow(WindowName.Head);

        this.gameObject.SetActiveRecursively(true);

        GetLevelData();

        pageBottom.Show();

        // LateUpdate compares nearestPage against this count to hide the right arrow.
        pageView.pages = pagesNumber;

        ShowLevel();

        // Six levels per page, so level index 13 lands on zero-based page 13 / 6 = 2.
        pageView.currentPageIdx = PlayerData.NextLevelIdx / 6;
       
        pageView.Show();
        
        showFeatureView();
        // The rate popup needs both that it was never shown and that AndroidController reports a
        // server connection; PlayerData.Rate() is called after opening it.
        if (!PlayerData.HasShowRate() && AndroidController.IsConnectServer()) 
		{
			// Screens 320 pixels wide or narrower return before the popup and before
			// PlayerData.Rate() is called.
			if (Screen.width <= 320)
			{
				return;
			}

			PopupWin.contentType = PopWinContent.Rate;
			UIManager.Instance.ShowPopup1(WindowName.PopupWin);

			PlayerData.Rate();
	    }
        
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
    /// ESC退出键
    /// </summary>
    public override void OnEscape()
    {
        Back();
    }


    /// <summary>
    /// 回到首页
    /// </summary>
    public void Back()
    {
        UIManager.Instance.JumpToNextWin(WindowName.MainWin);
        hideFeatureView();
    }


    /// <summary>
    /// 跳转到游戏
    /// </summary>
    public void JumpToGame()
    {
        MyDebug.Log("JumpToGame");
        // Loads scene build index 3 by number, so the scene order in the build settings matters.
        Application.LoadLevel(3);
    }


    /// <summary>
    /// 获取关卡个数
    /// </summary>
    private void GetLevelData()
    {
        // Ceiling division by six: 13 levels give (13 + 5) / 6 = 3 pages, 12 give 17 / 6 = 2.
        pagesNumber = (GameData.Instance.GetLevelNum() +5) /6;           //获取当前页面的数量
        currentPageIdx = 0;
    }

    private void SetDot()
    {
        pageBottom.SetPage(currentPageIdx);
    }


    /// <summary>
    /// 显示关卡
    /// </summary>
    private void ShowLevel()
    {
        // Pages are created once on the first opening and only re-shown afterwards.
        if (pages == null)
        {
            pages = new LevelPage[pagesNumber];
            for (int i = 0; i < pagesNumber; i++)
            {
                pages[i] = LoadPage(i);           //加载页面
            }
        }
        else
        {
            for (int i = 0; i < pagesNumber; i++)
            {
                pages[i].Show();
            }
        }

    }


    /// <summary>
    /// 实例化页面
    /// </summary>
    /// <param name="pageIdx"></param>
    public LevelPage LoadPage(int pageIdx)
    {
        GameObject pageObject = NGUITools.AddChild(pageView.gameObject, pagePrefab);

        LevelPage page = pageObject.GetComponent<LevelPage>();
        page.Init(pageIdx);

        // Each page sits interval units further right than the one before, e.g. page 2 at 2 *
        // interval.
        TransformHelp.SetLocalPositionX(pageObject.transform, pageView.interval * pageIdx);


        return page;
    }


    /// <summary>
    /// 切换到上一个页面
    /// </summary>
    public void Left()
    {
        pageView.MoveToLeftPage();
    }


    /// <summary>
    /// 切换到下一个页面
    /// </summary>
    public void Right()
    {
        pageView.MoveToRightPage();
    }




    /// <summary>
    /// 按钮显示
    /// </summary>
    public void LateUpdate()
    {
        // Each check also tests active so SetActiveRecursively runs only when a button's state
        // must change, not every frame.
        if (pageView.nearestPage == 0 && leftBtGo.active == true)
        {
            leftBtGo.SetActiveRecursively(false);
        }
        if (pageView.nearestPage > 0 && leftBtGo.active == false)
        {
            leftBtGo.SetActiveRecursively(true);
        }
        if (pageView.nearestPage == pageView.pages - 1 && rightBtGo.active == true)
        {
            rightBtGo.SetActiveRecursively(false);
        }
        if (pageView.nearestPage < pageView.pages - 1 && rightBtGo.active == false)
        {
            rightBtGo.SetActiveRecursively(true);
        }

    }


}
