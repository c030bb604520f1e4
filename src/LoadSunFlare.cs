/*
 * Spawns the SunFlare effect at this object's pose, or destroys the object when the current
 * quality is below minQuality.
 */
using UnityEngine;

public class LoadSunFlare : MonoBehaviour {
	
	public Quality minQuality = Quality.Medium;

	void Start () {
		if(QualityManager.CurrentQuality < this.minQuality)
		{
			Destroy(this.gameObject);
			return;
		}
		UnityEngine.Object flare = Resources.Load("Effect/SunFlare");
		
		Instantiate(flare, transform.position, transform.rotation);
	}
}
