/*
 * Turns a clipped panel into a horizontally paged view: page n sits at local x = -interval * n,
 * and the transform's x and the panel's clip offset move together so the visible window follows
 * the content. Drag events move the content directly while a rolling record of drag speeds is
 * kept. On release, a fast flick steps one page and a slow release settles on the nearest page.
 * LateUpdate eases toward targetPos each frame and keeps pageBottom on the nearest page. Show must
 * run before any drag or LateUpdate, since it creates dragSpeed and caches mTransform.
 */
using UnityEngine;

public class PageView : MonoBehaviour
{
    public int currentPageIdx = 0;
    public int pages = 3;
    public float interval = 100;
    public UIPanel panel;

    public PageBottom pageBottom;
	
	public float speedThreold = 1;
	public float mvSpeed = 100;
    public bool enableDrag = true;
    private DragSpeed dragSpeed;
    private bool isDragging;
	
	private Transform mTransform;
	private float targetPos;
	private int nextPgIdx;
	
	public int nearestPage = 0;
	
    /// <summary>
    /// Ring buffer of the last LEN horizontal drag speeds, averaged at release to tell a flick from
    /// a slow drag.
    /// </summary>
    private class DragSpeed
    {
        public const int LEN = 10;
		private float[] speeds;
		private int idx;
		private bool wrapped;
        public DragSpeed()
        {
			speeds = new float[LEN];
			idx = 0;
        }
		
		public void Clear()
		{
			for(int i=0; i<LEN; i++)
				speeds[i] = 0;
			
			idx = 0;
			wrapped = false;
		}
		
		public void addSp(float sp)
		{
			speeds[idx] = sp;
			// The write index advances modulo LEN; when it returns to 0 the buffer is full, and
			// wrapped stays set until Clear.
			idx = ++idx % LEN;
			wrapped |= idx == 0;
		}
		
		public float avgSp()
		{
			int len = LEN;
			// Until the buffer wraps, only the first idx samples are averaged; for example 4 samples
			// summing 800 give 200.
			if(!wrapped)
				len = idx;
			float sp = 0;
			// Summing every slot is correct before wrapping because unused slots stay 0 after
			// construction or Clear.
			for(int i=0; i<LEN; i++)
				sp += speeds[i];
			
			if(len == 0) return 0;
			return sp / len;
		}
    }
	
    public void Show()
    {
        if (panel == null)
        {
            panel = GetComponent<UIPanel>();
            MyDebug.Assert(panel != null, "No UIPanel!");
        }
        dragSpeed = new DragSpeed();
		
		mTransform = this.transform;
		SetPage(currentPageIdx);

        // On low quality, dragging is disabled, so LateUpdate snaps straight to targetPos instead
        // of easing.
        if (QualityManager.CurrentQuality == Quality.Low)
            enableDrag = false;
    }

	public void Press(bool isPressed)
	{
		isDragging = isPressed;
	}
	
	public void Drag(Vector2 delta)
	{
        if (!enableDrag)
            return;

		// Speed is pixels per second, for example 8 px in a 0.016 s frame records 500.
		dragSpeed.addSp(delta.x / Time.deltaTime);
		SetPosRelative(delta.x);
	}
	
    public void DragStart()
    {
        if (!enableDrag)
            return;
        dragSpeed.Clear();
        isDragging = true;
    }
	
	public void DragEnd()
	{
        if (!enableDrag)
            return;

        MyDebug.Log("On OnDragEnd!");
		isDragging = false;
        RecalcCurrentPos();
		float sp = dragSpeed.avgSp();
		// A positive average means the finger moved right, which steps to the lower page index
		// because MoveToNextPage(true) subtracts one.
		if(Mathf.Abs(sp) > speedThreold)
		{
			MoveToNextPage(Mathf.Sign(sp) > 0);
		}
		else
		{
			MoveToNearestPage();
		}
	}

    public void SetPage(int idx)
    {
        // Places the content at the page immediately, with no easing, and syncs the bottom
        // indicator.
        MyDebug.Assert(idx >= 0 && idx < pages);
        currentPageIdx = idx;
		targetPos = GetTargetPos(currentPageIdx);
		SetPosAbsolute(targetPos);

        if(pageBottom)
            pageBottom.SetPage(idx);
    }

    void SetPosRelative(float dx)
    {
        Vector3 pos = mTransform.localPosition;

        pos.x += dx;
        mTransform.localPosition = pos;

        Vector2 clipOfs = panel.clipOffset;
        // The clip offset is the negative of the content x, so the clip region stays fixed on
        // screen while the content slides under it.
        clipOfs.x = -pos.x;
        panel.clipOffset = clipOfs;
    }

    void SetPosAbsolute(float x)
    {
        SetPosRelative(x - mTransform.localPosition.x);
    }

	void MoveToNearestPage()
	{
		int idx = GetNearestPage();
		// Only retargets; the motion itself happens in LateUpdate.
		targetPos = GetTargetPos(idx);
		currentPageIdx = idx;
	}

    public void MoveToLeftPage()
    {
        MoveToNextPage(true);
    }

    public void MoveToRightPage()
    {
        MoveToNextPage(false);
    }

	int GetNearestPage()
	{
		// Adding half an interval before the truncating cast rounds to the nearest page: with
		// interval 100 and x = -160, (50 + 160) / 100 = 2.1 gives page 2. The clamp keeps
		// overshoot past either end in range.
		int idx = (int)((interval / 2 - mTransform.localPosition.x) / interval);
		return Mathf.Clamp(idx, 0, pages - 1);
	}

	float GetTargetPos(int pageIdx)
	{
		return -interval * pageIdx;
	}

    void RecalcCurrentPos()
    {
        // A drag of a full interval or more shifts currentPageIdx by the whole number of
        // intervals, so a following flick steps from the page under the finger; with target -100
        // and x -320, (-100 + 320) / 100 = 2 turns index 1 into 3 before clamping.
        if(Mathf.Abs(targetPos - mTransform.localPosition.x) >= interval)
        {
            int dir = (int)((targetPos - mTransform.localPosition.x) / interval);

            currentPageIdx += dir;

            currentPageIdx = Mathf.Clamp(currentPageIdx, 0, pages - 1);
            targetPos = GetTargetPos(currentPageIdx);
        }
    }
	
	void MoveToNextPage(bool right)
	{
        int nextIdx = currentPageIdx + (right ? -1 : 1);
        // At the first or last page a flick does nothing and targetPos keeps its old value.
        if (nextIdx >= pages || nextIdx < 0)
            return;

        targetPos = -interval * nextIdx;

        currentPageIdx = nextIdx;
	}
	
	void LateUpdate()
	{
        Vector3 pos = mTransform.localPosition;

        if (enableDrag)
        {
            // While the finger is down the content is not pulled back; the 0.1 tolerance ends
            // easing once it is close enough.
            if (!isDragging && Mathf.Abs(pos.x - targetPos) > 0.1f)
            {
                pos.x = Mathf.MoveTowards(pos.x, targetPos, RealTime.deltaTime * mvSpeed);
                SetPosAbsolute(pos.x);
            }
        }
        else
        {
            if (Mathf.Abs(pos.x - targetPos) > 0.1f)
            {
                SetPosAbsolute(targetPos);
            }
        }

        if (pageBottom != null)
        {
            // The indicator is updated only when the nearest page changes, not every frame.
            if (nearestPage != GetNearestPage())
            {
                nearestPage = GetNearestPage();
                pageBottom.SetPage(nearestPage);
            }
        }
	}
	
}
