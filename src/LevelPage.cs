/*
 * Builds one page of up to six level buttons from a prefab, places them in a grid of two rows of
 * three, and shows them.
 */
using UnityEngine;

public class LevelPage : MonoBehaviour {
	public GameObject levelPrefab;
	readonly Vector3[] levelPositionArray = new Vector3[]{
		new Vector3(-190, 80, 0),
		new Vector3(0, 80, 0),
		new Vector3(190, 80, 0),
		new Vector3(-190, -80, 0),
		new Vector3(0, -80, 0),
		new Vector3(190, -80, 0)
	};
	
	int pageIdx;

	LevelInfo[] levels = new LevelInfo[6];

	public void Init (int idx)
	{
		pageIdx = idx;
		// Page 2 covers levels 12 to 17; the loop stops once an index goes past GetLevelNum.
		int firstLevelIdx = pageIdx * 6;
		
		for (int i = 0; i < 6; i++) {
			if (firstLevelIdx + i > GameData.Instance.GetLevelNum ()){
				break;
			}
			GameObject temp = NGUITools.AddChild (gameObject, levelPrefab);
			temp.transform.localPosition = levelPositionArray [i];
			levels [i] = temp.GetComponent<LevelInfo> ();
			levels [i].Init (firstLevelIdx + i);
		}
		Show ();
	}

	public void Show ()
	{
		for (int i = 0; i < 6; i++) {
			// Slots left empty by an early stop stay null and are skipped.
			if (levels[i] != null) {
				levels[i].Show();
			}
		}
	}
}
