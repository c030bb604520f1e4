/*
 * Each time the object is enabled, hides the label and background, then shows them again 0.7
 * seconds later through Invoke.
 */
using UnityEngine;

public class ShowDelay : MonoBehaviour {


    public UILabel leftSaleTime;

    public UISprite bg;


    void OnEnable()
    {
        Invoke("Show", 0.7f);

        leftSaleTime.enabled = false;

        bg.enabled = false;
    }


    void Show()
    {
        leftSaleTime.enabled = true;

        bg.enabled = true;
    }



    void Hide()
    {
        this.gameObject.SetActiveRecursively(false);
    }

}
