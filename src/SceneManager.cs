/*
 * Sends every scene change through the Loading scene and stores the destination in NextSceneLevel
 * first; MoveToUI also records which window the UI scene opens with.
 */
using UnityEngine;

public class SceneManager{
	public static string LoadingLevel = "Loading";

	public static int UILevel = 0;
	public static int NextSceneLevel = -1;

	public static bool isUIScene
	{
		get {
			return Application.loadedLevel == UILevel;
		}
	}

	public static void MoveToUI(WindowName wn = WindowName.SelectLevelWin)
	{
		GlobalData.startWindowName = wn;

		NextSceneLevel = UILevel;

		Application.LoadLevel(LoadingLevel);
	}

	public static void MoveToGameScene(int sceneLv)
	{
		NextSceneLevel = sceneLv;

		Application.LoadLevel(LoadingLevel);
	}

	/// <summary>
	/// Scenes 8 and 9 get the Black music type; any other non-UI scene gets Light.
	/// </summary>
	public static SceneMusicType GetMusicType(int lv)
	{
		if(lv == UILevel)
			return SceneMusicType.UI;
		else if(lv == 8 || lv == 9)
			return SceneMusicType.Black;
		else
			return SceneMusicType.Light;
	}
}
