using UnityEngine;

public class TestAcceleration : MonoBehaviour {
    public float speed = 1;
	// Update is called once per frame
	void Update () {
        Vector3 dir = Vector3.zero;
        // Logs about twice a second at 60 fps.
        if (Time.frameCount % 30 == 0)
            print(Input.acceleration);
        // we assume that device is held parallel to the ground
        // and Home button is in the right hand

        // remap device acceleration axis to game coordinates:
        //  1) XY plane of the device is mapped onto XZ plane
        //  2) rotated 90 degrees around Y axis
        dir.x = -Input.acceleration.y;
        // Tilt axes are swapped so the device's XY plane maps onto the world XZ plane.
        dir.z = Input.acceleration.x;

        // clamp acceleration vector to unit sphere
        if (dir.sqrMagnitude > 1)
            dir.Normalize();

        // Make it move per second instead of per frame...
        dir *= Time.deltaTime;

        // Move object
        transform.Translate(dir * speed);
	}
}
