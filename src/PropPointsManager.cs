/*
 * Shows the prop spawn points of the current path. Awake deactivates this object's hierarchy,
 * stops there in Coin games, and otherwise reads the path and turns on only that path's point
 * objects. GetPropStar hands out prop spheres from a prefab loaded once and cached statically.
 */
using UnityEngine;

public class PropPointsManager : MonoBehaviour {
	
	public static PropPointsManager Instance { get; private set; }

	public GameObject[] path1Points;
	public GameObject[] path2Points;
	public GameObject[] path3Points;
	
	public int path = 1;
	
	private static Object propSpherePrefab;
	
	private void Awake()
	{
		if(Instance == null)
		{
			Instance = this;
		}
		else
		{
			Debug.LogError("Too many PropPointsManager!");
		}
		
		// Everything starts hidden; Coin games keep it that way.
		gameObject.SetActiveRecursively(false);
		//coin lv
		if(Singleton<GameData>.Instance.GetGameType() == GameType.Coin)
			return;
			
		Init ();
		SetPath();
	}
	
	// Use this for initialization
	private void Start () {
	}
	
	private void Init() 
	{
		// With the editor setting on, the inspector value of path is kept.
		if (MyDebug.UseEditorPathSetting){
			return;
		}
		if (Singleton<GameData>.Instance){
			path = Singleton<GameData>.Instance.GetCurrentPath();
		}
		else
		{
			Debug.LogError("class GameData is null!");
		}
	}
	
	private void SetPath()
	{
		switch(path) {
		case 1:
			ShowGameObjects(path1Points);
			break;
		case 2:
			ShowGameObjects(path2Points);
			break;
		case 3:
			ShowGameObjects(path3Points);
			break;
		}
	}

	private void ShowGameObjects(GameObject[] gameObjs)
	{
		for(int i = 0 ; i < gameObjs.Length ; ++i)
		{
			// Only the listed objects of the chosen path are switched on, each one directly.
			gameObjs[i].active = true;
		}
	}

	public static GameObject GetPropStar()
	{
		// A static cache shared by all instances, so the prefab is loaded once.
		if(propSpherePrefab==null)
		{
			
			propSpherePrefab = Resources.Load("Props/propSphere");
			if(propSpherePrefab==null)
			{
				Debug.LogError("Cann't find the propSphere prefab!");
				// Null when the prefab is missing; the load is retried on the next call.
				return null;
			}
		}
		
		return Instantiate(propSpherePrefab) as GameObject;
	}

	private void OnDrawGizmos()
	{
		// Editor view only: a red sphere of radius 1 at each child transform.
		if(Application.isPlaying) return;

		Gizmos.color = Color.red;
		Transform[] trans = gameObject.GetComponentsInChildren<Transform>();

		for(int i = 0; i < trans.Length ; ++i)
		{
			// Transforms at the world origin are skipped.
			if(trans[i].position == Vector3.zero) continue;
			Gizmos.DrawSphere(trans[i].position, 1);
		}
	}
}
