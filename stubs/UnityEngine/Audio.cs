// Stand-in for Unity's AudioSource and AudioClip: a Play is noted and lasts the clip's length; no sound.
namespace UnityEngine {
	public class AudioClip : Object {
		// A blank clip lasts one second.
		public int samples = 44100;
		public int frequency = 44100;

		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		float start;

		// Audio runs on real time, not on the scaled game time.
		float Elapsed { get { return Time.realtimeSinceStartup - start; } }

		public bool isPlaying { get { return playing && clip != null && (loop || Elapsed < clip.length); } }

		public int timeSamples {
			get {
				if (!isPlaying || clip.length <= 0) return 0;
				return (int)(Elapsed % clip.length * clip.frequency);
			}
		}

		public void Play() {
			playing = true;
			start = Time.realtimeSinceStartup;
		}

		public void Stop() { playing = false; }

		void OnEnable() {
			if (playOnAwake && clip != null) Play();
		}

		void OnDisable() { playing = false; }
	}
}
