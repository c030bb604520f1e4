/*
 * Draws a row of page indicator dots centred on the parent and moves a highlight dot onto the
 * current page. Show must run first, because SetPage reads the dot array it builds.
 */
using UnityEngine;

public class PageBottom : MonoBehaviour {	
	public Transform selectDot;
	public GameObject dot;
	public int totalDot;
	public int currentPage;
	public float interval = 35f;
	public float dotHeight = -165;
	
	Transform[] dots;
	Transform mTranform;
    
    public void Show()
    {
        MyDebug.Log("Show");
        mTranform = transform;
        dots = new Transform[totalDot];
		
        // An even count has no centre dot: four dots 35 apart sit at -52.5, -17.5, 17.5 and 52.5.
        if (totalDot % 2 == 0)
        {
			int eachBoarder = totalDot/2;

			for(int i=0;i<eachBoarder;i++){
				GameObject tempLeft = Instantiate(dot) as GameObject;
            	GameObject tempRight = Instantiate(dot) as GameObject;
            	// Dots fill outward from the middle pair, so the array stays ordered from left to
            	// right.
            	dots[eachBoarder+i] = tempRight.transform;
            	dots[eachBoarder-1-i] = tempLeft.transform;
            	// These dots are instantiated without a parent, so the parent and a unit scale are
            	// set by hand.
            	dots[eachBoarder+i].parent = mTranform;
            	dots[eachBoarder-1-i].parent = mTranform;
            	dots[eachBoarder+i].localPosition = new Vector3(interval/2+i*interval, dotHeight, 0);
            	dots[eachBoarder-1-i].localPosition = new Vector3(-interval/2-i*interval, dotHeight, 0);
            	dots[eachBoarder+i].localScale = Vector3.one;
            	dots[eachBoarder-1-i].localScale = Vector3.one;
			}
			
        }
        else                          
        {
			GameObject temp = NGUITools.AddChild(gameObject, dot);
			
			// An odd count puts one dot at zero: three dots 35 apart sit at -35, 0 and 35.
			int middle = totalDot/2;
			dots[middle] = temp.transform;			
			temp.transform.localPosition = new Vector3(0,dotHeight,0);
			
			for(int i=0;i< middle;i++){
				GameObject dotRight = NGUITools.AddChild(gameObject, dot);
            	GameObject dotLeft = NGUITools.AddChild(gameObject, dot);
            	dots[middle+1+i] = dotRight.transform;
            	dots[middle-1-i] = dotLeft.transform;
            	dots[middle+1+i].localPosition = new Vector3((i+1) * interval, dotHeight, 0);
            	dots[middle-1-i].localPosition = new Vector3(-(i+1)*interval, dotHeight, 0);
            	dots[middle+1+i].localScale = Vector3.one;
            	dots[middle-1-i].localScale = Vector3.one;
			}			
        }
    }
	
	public void SetPage(int pageIdx){
		// A page equal to currentPage, including its starting value from the inspector, leaves the
		// highlight where it is.
		if(currentPage == pageIdx){
			return;
		}
		MyDebug.Assert (pageIdx >= 0 && pageIdx < dots.Length);
		currentPage = pageIdx;
		selectDot.localPosition = dots[pageIdx].localPosition;
	}
}
