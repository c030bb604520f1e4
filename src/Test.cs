using UnityEngine;

public class Test : MonoBehaviour {

	public LayerMask layerMask;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		// Casts 2 units down from 1 unit above; minus 1 gives height below the pivot.
		bool haveHit = Physics.Raycast(transform.position+new Vector3(0,1f,0), -transform.up, out hit, 2f, layerMask);
		if (haveHit) {
			print((hit.distance-1));
		}

	}
}
