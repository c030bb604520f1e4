/*
 * Each LateUpdate, including in the editor, fits this camera's viewport to the screen box between
 * two world transforms as seen by sourceCamera (the main camera by default). It sets the
 * orthographic size to fullSize times the box's height fraction.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;

	public Transform topLeft;
	public Transform bottomRight;

	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen coordinates start at the bottom left, so y comes from bottomRight and height
			// is tl.y minus br.y; e.g. tl.y 600 and br.y 200 on an 800-pixel screen give y 0.25
			// and height 0.5.
			Rect rect = new Rect(
				tl.x / Screen.width,
				br.y / Screen.height,
				(br.x - tl.x) / Screen.width,
				(tl.y - br.y) / Screen.height );

			float size = fullSize * rect.height;
			if (rect != mCam.rect)
				mCam.rect = rect;
			
			if (mCam.orthographicSize != size)
				mCam.orthographicSize = size;
		}
	}
}
