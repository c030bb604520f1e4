using UnityEngine;
using System.Collections;

public class ShakeCamera : MonoBehaviour
{
	Transform mTransform;
	bool isCollider =	false;

	/// <summary>
	/// Resets the shake on each hit; the stop call uses a name that differs from the coroutine
	/// method.
	/// </summary>
	public void OnCollider()
	{
		if (isCollider) {
			StopCoroutine("ShakeCamera");
		}

		isCollider = true;
		StartCoroutine (ShakingCamera (0.2f, 14f, 0.4f));
	}

	private IEnumerator ShakingCamera( float shakeStrength = 0.2f, float rate = 14, float shakeTime = 0.4f)
	{
		float t = 0;
		float speed = 1 / shakeTime;
		
		while( t < 1  )
		{
			t += Time.deltaTime * speed;
			// Offset fades linearly from shakeStrength to zero over shakeTime seconds; position is
			// set absolutely, so the camera must rest at its parent's origin.
			transform.position = new Vector3 (Mathf.Sin (rate * t), Mathf.Cos (rate * t), Mathf.Sin (rate * t)) * Mathf.Lerp (shakeStrength, 0, t);
			yield return null;
		}
		
		transform.position = Vector3.zero;

		isCollider = false;
	}
}
