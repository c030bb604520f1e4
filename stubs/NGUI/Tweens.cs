// Stand-in for NGUI's UITweener and TweenScale: a linear, once-only tween over real time that calls eventReceiver's callWhenFinished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished = "";
	float mFactor;

	// Protected, so the engine finds it on subclasses; runs while enabled.
	protected void Update() {
		mFactor += duration > 0f ? RealTime.deltaTime / duration : 1f;
		if (mFactor < 1f) {
			Sample(mFactor);
			return;
		}
		mFactor = 1f;
		Sample(1f);
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished);
	}

	public void PlayForward() {
		enabled = true;
	}

	public void ResetToBeginning() {
		mFactor = 0f;
		Sample(0f);
	}

	protected abstract void Sample(float factor);
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor) {
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
