using UnityEngine;

public class Rotation : MonoBehaviour 
{
	void Awake ()
	{
		// Tilts the object about its z axis before it starts spinning.
		transform.Rotate(0, 0, 35.264f, Space.Self);
	}
	// Update is called once per frame
	void Update ()
	{
		// One full turn per second around the local y axis.
		transform.Rotate(0, 360f * Time.deltaTime, 0, Space.Self);	
	}
}
