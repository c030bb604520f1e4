// Stand-in for Unity's Camera: keeps its settings, projects points plainly and renders nothing.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public Rect rect = new Rect(0, 0, 1, 1);

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (Object o in FindObjectsOfType(typeof(Camera))) {
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera") return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// Pixels from the bottom-left of the screen; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float w = rect.width * Screen.width, h = rect.height * Screen.height;
			float halfH = orthographic ? orthographicSize : p.z * Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
			float halfW = halfH * (h > 0 ? w / h : 1f);
			float vx = halfW != 0 ? p.x / halfW : 0, vy = halfH != 0 ? p.y / halfH : 0;
			return new Vector3(rect.x * Screen.width + (vx + 1) / 2 * w, rect.y * Screen.height + (vy + 1) / 2 * h, p.z);
		}
	}
}
