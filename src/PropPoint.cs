/*
 * Places propNum prop stars taken from PropPointsManager as children of this object. They are
 * spread evenly from child P1 to child P2, or placed at P1 alone when propNum is 1.
 */
using UnityEngine;

public class PropPoint : MonoBehaviour {
	
	GameObject[] propSpheres;
	Vector3[] propPositions;
	public int propNum = 2;
	Transform myTrans;
	
	void Awake(){
		myTrans = transform;
	}
	
	void Start () {
		Init();
	}
	
	void Init(){		
	
		// A zero or negative count only logs a warning and places nothing.
		if(propNum <= 0)
		{
			Debug.LogWarning("PropNum == 0");
			return ;
		}
		
		propSpheres = new GameObject[propNum];
		propPositions = new Vector3[propNum];
		
		if(propNum == 1)
		{		
			Transform t = transform.Find("P1");
			propPositions[0] = t.position;
		}
		else
		{
			Vector3 p1 = transform.Find("P1").position;
			Vector3 p2 = transform.Find("P2").position;
			// With propNum 3 the step is 0.5, which gives P1, the midpoint and P2.
			float step = 1.0f / (propNum - 1);
			float pos = 0;
			for(int i = 0; i < propNum; ++i, pos += step)
			{
				propPositions[i] = Vector3.Lerp(p1, p2, pos);
			}
					
		}		
	
		for(int i = 0; i < propSpheres.Length; ++i)
		{
			propSpheres[i] = PropPointsManager.GetPropStar();
			propSpheres[i].transform.position = propPositions[i];
			propSpheres[i].transform.parent = myTrans;
		}		
	}
}
