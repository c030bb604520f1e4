/*
 * Spinning sale gift that is visible only while the current window is PlayWin. It hides itself for
 * good once the sale is bought, or once 48 hours have passed since the time stored under
 * EnterTick, which also marks the sale as bought. On non-low quality it loads a particle prefab
 * and re-parents itself under it.
 */
using UnityEngine;
using System;

public class RotationGift : MonoBehaviour
{
    Transform mTransform;
    Renderer mRenderer;
    GameObject child;

	void Awake ()
	{
		mTransform = transform;
        mRenderer = renderer;
	}

    void Start()
    {
        if (PlayerData.HasBuySale)
        {
            Hide();
            return;
        }

        // The stored string must parse as a date; DateTime.Parse throws otherwise.
        DateTime overTime = DateTime.Parse(PlayerPrefs.GetString("EnterTick")).AddHours(48);

        if (overTime < DateTime.Now)
        {
            PlayerData.HasBuySale = true;
            Hide();
            return;
        }

        if (QualityManager.CurrentQuality != Quality.Low)
        {
            UnityEngine.Object obj = Resources.Load("Props/SaleBoxParticle");
            child = Instantiate(obj) as GameObject;
            mTransform.parent = child.transform;
        }
    }
	
	void Update ()
	{
		mTransform.Rotate(0, -100 * Time.deltaTime, 0, Space.Self);

        // Checked every frame, so a purchase made elsewhere hides the gift without a restart.
        if (PlayerData.HasBuySale)
        {
            Hide();
        }

        if (UIManager.Instance.currentWin && UIManager.Instance.currentWin.winName == WindowName.PlayWin)
        {
            mRenderer.enabled = true;
        }
        else
        {
            mRenderer.enabled = false;
        }
	}
	
	void Hide()
    {
        // Deactivates the top of the hierarchy, which after the re-parenting in Start is the
        // particle object, so both disappear together.
        if (mTransform.root)
        {
            mTransform.root.gameObject.SetActiveRecursively(false);
        }
        else
        {
            mTransform.gameObject.SetActiveRecursively(false);
        }
	}
}
