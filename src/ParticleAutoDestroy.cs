using UnityEngine;

public class ParticleAutoDestroy : MonoBehaviour {
	
	private ParticleSystem ps;

	// Use this for initialization
	void Start () {
		ps = particleSystem;
	}
	
	// Update is called once per frame
	void Update () {
	
		// If the object has no ParticleSystem, ps stays null and the object is never destroyed.
		if(ps != null && !ps.IsAlive()){
			Destroy(gameObject);
		}
		
	}
}
