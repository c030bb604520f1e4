/*
 * Instantiates the Manager prefabs from Resources, skipping BrokenManager on Low quality, then
 * destroys its own GameObject.
 */
using UnityEngine;

public class GameLoader : MonoBehaviour {
	//to load prefab all game started
	
	private void Awake () {
		LoadGameObj("AudioManager");
		LoadGameObj("ManagerHub");
		LoadGameObj("UI");
		if(QualityManager.CurrentQuality != Quality.Low)
			LoadGameObj("BrokenManager");

		Destroy(this.gameObject);
	}
	
	private void LoadGameObj(string name) {
		Instantiate(Resources.Load(string.Format("Manager/{0}", name)));
	}
}
