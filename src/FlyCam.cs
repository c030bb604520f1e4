using UnityEngine;

/// <summary>
/// Flies in a loop through WaypointCam's static waypoints, which are filled in WaypointCam.Awake.
/// </summary>
public class FlyCam : MonoBehaviour {
	
	private int currentWaypoint = 0;
	
	public float rotateSpeed = 1;
	public float moveSpeed = 10;
	public float magnitudeMax = 10; 

	// Update is called once per frame
	void Update () {
	
		if(WaypointCam.waypoints.Length > 0){
			// This is the distance to the target before this frame's move. The advance check below
			// uses it.
			Vector3 offset = this.transform.InverseTransformPoint(new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,WaypointCam.waypoints[currentWaypoint].position.y,WaypointCam.waypoints[currentWaypoint].position.z));

			Vector3 relativeLookAt = new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,WaypointCam.waypoints[currentWaypoint].position.y,WaypointCam.waypoints[currentWaypoint].position.z);

			Quaternion targetRotation = Quaternion.LookRotation(relativeLookAt - this.transform.position);
			//Rotate us over time according to speed until we are in the required rotation
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotateSpeed);

			//Change in position
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			// The camera moves along its current facing, not straight at the waypoint, so it arcs
			// into turns.
			this.transform.position  += forward * moveSpeed * Time.deltaTime;
			//Check if we are at waypoint already
			//if close waypoints then increment
			if (offset.magnitude < magnitudeMax){
				currentWaypoint ++;
				// The index wraps around. With 4 waypoints it runs 0, 1, 2, 3 and then back to 0.
				if (currentWaypoint >= WaypointCam.waypoints.Length){
					currentWaypoint = 0;
				}
				
			}
		}
	}
	
}
