// Stand-in for Unity's legacy Animation and AnimationState: clips have a name and a length; a played
// clip runs on game time while the component is enabled and ends after its length. Nothing is animated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animation : Behaviour, IEnumerable {
		[Serializable]
		public class Clip {
			public string name = "";
			public float length;
		}

		// Set by the prefab, e.g. "clips": [{"name": "Button", "length": 0.5}].
		public Clip[] clips = new Clip[0];

		[NonSerialized] List<AnimationState> states;
		[NonSerialized] bool running;
		[NonSerialized] float last;

		List<AnimationState> States {
			get {
				if (states == null) {
					states = new List<AnimationState>();
					foreach (Clip c in clips) states.Add(new AnimationState(this, c.name, c.length));
				}
				return states;
			}
		}

		public AnimationState this[string name] {
			get {
				Sync();
				return States.Find(s => s.name == name);
			}
		}

		public bool isPlaying { get { Sync(); return States.Exists(s => s.enabled); } }

		public bool IsPlaying(string name) {
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		// Stops the other clips; a clip already playing goes on from where it is.
		public bool Play(string name) {
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in States) if (o != s) o.Stop();
			s.enabled = true;
			return true;
		}

		public void CrossFade(string name) { Play(name); }

		public void Rewind(string name) {
			AnimationState s = this[name];
			if (s != null) s.t = 0;
		}

		public void Sample() { }

		public IEnumerator GetEnumerator() {
			Sync();
			return States.GetEnumerator();
		}

		// Moves the playing clips on by the game time passed since the last call, if the component ran.
		internal void Sync() {
			float now = Time.time, dt = running ? Math.Max(0, now - last) : 0;
			last = now;
			running = enabled && gameObject.activeInHierarchy;
			if (dt == 0) return;
			foreach (AnimationState s in States) {
				if (!s.enabled) continue;
				s.t += dt * s.speed;
				if (s.speed >= 0 ? s.t >= s.length : s.t <= 0) s.Stop();
			}
		}

		void OnEnable() { Sync(); }
		void OnDisable() { Sync(); }
	}

	public class AnimationState {
		readonly Animation owner;
		internal float t;
		public string name;
		public float length;
		public float speed = 1f;
		public bool enabled;

		internal AnimationState(Animation owner, string name, float length) {
			this.owner = owner;
			this.name = name;
			this.length = length;
		}

		public float time {
			get { owner.Sync(); return t; }
			set { owner.Sync(); t = value; }
		}

		internal void Stop() {
			enabled = false;
			t = 0;
		}
	}
}
