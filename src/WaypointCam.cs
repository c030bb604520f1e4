using UnityEngine;

/// <summary>
/// Collects this object's child transforms into a static array that other scripts read as
/// waypoints, and draws each one as a solid and a wire sphere.
/// </summary>
public class WaypointCam : MonoBehaviour {

	public Color WaypointsColor = new Color(1f,0f,0f,1f);
	public static Transform[] waypoints;
	public bool draw = true;
	
	void Awake(){
		// The result also holds this object's own transform.
		waypoints  = this.gameObject.GetComponentsInChildren<Transform>();
		
	}
	
	void OnDrawGizmos(){
		if(draw){
			// Refilled here as well, so drawing in the editor also overwrites the static array.
			waypoints = gameObject.GetComponentsInChildren<Transform>();
			foreach (Transform c  in waypoints){
				Gizmos.color = WaypointsColor;
		    	Gizmos.DrawSphere (c.position, 1f);
				Gizmos.color = WaypointsColor;
				Gizmos.DrawWireSphere (c.position, 6f);
			}
		}
	}
}
