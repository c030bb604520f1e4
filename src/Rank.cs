/*
 * Hides the rank sprite and all its labels in one call.
 */
using UnityEngine;

public class Rank : MonoBehaviour 
{
	public UISprite ranker;
	public UILabel[] lables;
	
	public void Hide()
    {
        ranker.enabled = false;
		for(int i=0; i<lables.Length; i++)
			lables[i].enabled = false;
	}
}
