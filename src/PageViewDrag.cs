/*
 * Forwards NGUI press and drag events received by this object to the PageView assigned in the
 * inspector or found on a parent, and passes nothing while this component is inactive.
 */
using UnityEngine;

public class PageViewDrag : MonoBehaviour
{
	public PageView pageView;

    // Use this for initialization
    void Start()
    {
		FindPageView();
    }

	void FindPageView()
	{
		// A PageView assigned in the inspector is kept instead of searching the parents.
		if(pageView != null)
			return;
		
		pageView = NGUITools.FindInParents<PageView>(transform);
	}

	void OnPress (bool isPressed)
	{
		if(pageView && NGUITools.GetActive(this))	
		{
			pageView.Press(isPressed);
		}
	}

	void OnDrag (Vector2 delta)
	{
		if(pageView && NGUITools.GetActive(this))
		{
			pageView.Drag(delta);
		}
	}

    public void OnDragStart()
    {
        if (pageView && NGUITools.GetActive(this))
        {
            pageView.DragStart();
        }
    }

	public void OnDragEnd()
	{
		if(pageView && NGUITools.GetActive(this))
		{
			pageView.DragEnd();
		}
	}
}
