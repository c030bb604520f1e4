// Stand-in for Unity's ParticleSystem and legacy ParticleEmitter: they keep play state and emit nothing.
namespace UnityEngine {
	public class ParticleSystem : Component {
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		bool playing;
		float start;

		// A system that does not loop stops once its duration of game time has passed.
		public bool isPlaying { get { return playing && (loop || Time.time - start < duration); } }

		public bool IsAlive() { return isPlaying; }

		public void Play() {
			if (isPlaying) return;
			playing = true;
			start = Time.time;
		}

		public void Stop() { playing = false; }

		// Fast-forwards and pauses, as Unity's Simulate.
		public void Simulate(float t, bool withChildren = true, bool restart = true) { playing = false; }

		void OnEnable() {
			if (playOnAwake) Play();
		}

		void OnDisable() { playing = false; }
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
		public float minSize = 0.1f, maxSize = 0.1f;
		public float minEnergy = 3f, maxEnergy = 3f;

		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) { }
	}
}
