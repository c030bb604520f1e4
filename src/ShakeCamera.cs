using UnityEngine;
using System.Collections;

public class ShakeCamera : MonoBehaviour
{
	Transform mTransform;
	bool isShaking =	false;

	/// <summary>
	/// Restarts the shake on each hit.
	/// </summary>
	public void OnCollider()
	{
		if (isShaking) {
			StopAllCoroutines();
		}

		isShaking = true;
		StartCoroutine (ShakingCamera (0.2f, 14f, 0.4f));
	}

	private IEnumerator ShakingCamera( float shakeStrength = 0.2f, float rate = 14, float shakeTime = 0.4f)
	{
		float t = 0;
		float speed = 1 / shakeTime;
		
		while( t < 1  )
		{
			t += Time.deltaTime * speed;
			// Offset fades linearly from shakeStrength to zero over shakeTime seconds; the local
			// position is set absolutely, so the camera must rest at its parent's origin.
			transform.localPosition = new Vector3 (Mathf.Sin (rate * t), Mathf.Cos (rate * t), Mathf.Sin (rate * t)) * Mathf.Lerp (shakeStrength, 0, t);
			yield return null;
		}
		
		transform.localPosition = Vector3.zero;

		isShaking = false;
	}
}
