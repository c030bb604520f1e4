using UnityEngine;
/// <summary>
/// Only level 0 keeps the flag. Any other level deactivates it and its children.
/// </summary>
public class FinishFlag : MonoBehaviour{
	// Use this for initialization
	void Start ()
	{
		if(GlobalData.SelectedLevel != 0){
			this.gameObject.SetActiveRecursively(false);
		}
	}
}
