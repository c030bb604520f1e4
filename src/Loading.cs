/*
 * Waits for the end of the first frame, then loads the scene index stored in
 * SceneManager.NextSceneLevel asynchronously and logs when it is done.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();        
        MyDebug.Log("next Level :" + SceneManager.NextSceneLevel);
        AsyncOperation async = Application.LoadLevelAsync(SceneManager.NextSceneLevel);
        yield return async;

        
        MyDebug.Log("[Level Loaded]");

    }
}
