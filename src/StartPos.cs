/*
 * Holds three lists of start points for the scene. The first instance to wake becomes Instance,
 * and any later one only logs an error. Init takes the path number from GameData unless the editor
 * path setting is on. GetCurrentPath runs Init itself if it is called before Start, then returns
 * pathA, pathB or pathC for 1, 2 or 3.
 */
using UnityEngine;

public class StartPos : MonoBehaviour {
	
	public static StartPos Instance {
		get;
		private set;
	}
	
	public Transform[] pathA;
	public Transform[] pathB;
	public Transform[] pathC;

	public int currentPath = 1;
	
	public void Awake(){
		if(Instance == null)
		{
			Instance = this;
		}
		else
		{
			Debug.LogError("Too many StartPos!");	
		}
	}

	private bool hasInit = false;
	// Use this for initialization
	void Start () {
		if(!hasInit)
			Init();
	}
	
	void Init()
	{
		hasInit = true;
		
		if(MyDebug.UseEditorPathSetting)
			return ;
		
		if(Singleton<GameData>.Instance)
		{
			currentPath = Singleton<GameData>.Instance.GetCurrentPath();
		}
		else
		{
			Debug.LogError("class GameData is null!");	
		}
		
	}
	
	public Transform[] GetCurrentPath()
	{
		if(!hasInit)
		{
			Init();	
		}
		
		switch (currentPath) {
			case 1:
				return pathA;
			case 2:
				return pathB;
			case 3:
				return pathC;				
		default:
			break;
		}
			
		// Any other path number returns null.
		return null;
	}
	
	void OnDrawGizmos(){
		//将起点方向和位置描绘出来
		Transform[] transList = this.gameObject.GetComponentsInChildren<Transform>();
	
		for(int i = 0; i < transList.Length; ++i)
		{
			// Transforms at the world origin, including an unplaced root, draw no gizmo.
			if(transList[i].position != Vector3.zero){
				Gizmos.color = Color.red;
				Gizmos.DrawRay(transList[i].position, transList[i].forward * 3);
		
				Gizmos.color = Color.gray;
				Gizmos.DrawCube(transList[i].position, Vector3.one);	
			}
		}
	}
}
