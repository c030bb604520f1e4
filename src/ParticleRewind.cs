using UnityEngine;

public class ParticleRewind : MonoBehaviour {
	private ParticleSystem particle;
	private bool rewind = false;
	private float timeRewind;
	public float t = 0.02f;
	
	/// <summary>
	/// The ParticleSystem is needed here, because OnEnable and FixedUpdate use it without a null
	/// check.
	/// </summary>
	void Awake(){
		particle = GetComponent<ParticleSystem>();
		timeRewind = particle.duration / 2;
	}
	
	void OnEnable(){
		rewind = false;
		// Play then Stop restarts the system from a fresh state on each activation.
		particle.Play();
		particle.Stop();
	}
	
	void FixedUpdate () {
		// Advances the system by t seconds on each fixed step, without restarting it; 0.02 matches
		// one step at 50 Hz.
		particle.Simulate(t, true, false);
	}
	
	void Update () {
	}
}
