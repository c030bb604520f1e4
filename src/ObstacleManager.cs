/*
 * Chooses the race path, from GameData unless the editor setting says otherwise, and activates
 * that path's collider group with all its children in Awake.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour {
	
	public static ObstacleManager Instance { get; private set; }

	public GameObject path1Colliders;
	public GameObject path2Colliders;
	public GameObject path3Colliders;

	public int path = 1;
	private void Awake()
	{
		if(Instance == null)
		{
			Instance = this;
		}
		else
		{
			Debug.LogError("Too many ObstacleManager!");
		}
		
		Init ();
	}
	
	private void Init() {
		if (MyDebug.UseEditorPathSetting == false){
			if (Singleton<GameData>.Instance){
				path = Singleton<GameData>.Instance.GetCurrentPath();
			}
			else
			{
				Debug.LogError("class GameData is null!");
			}
		}
		
		// Path values other than 1 to 3 activate no group.
		switch(path) {
		case 1:
			path1Colliders.SetActiveRecursively(true);
			break;
		case 2:
			path2Colliders.SetActiveRecursively(true);
			break;
		case 3:
			path3Colliders.SetActiveRecursively(true);
			break;
		}
	}
}
