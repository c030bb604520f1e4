/*
 * Combines this object's static child meshes into batches once, at start.
 */
using UnityEngine;

public class StaticBatch : MonoBehaviour {
	
	void Start () {
		StaticBatchingUtility.Combine(this.gameObject);
	}
}
