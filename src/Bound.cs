/*
 * Any collider entering or staying in this trigger reports a boundary crossing to the CarTools on
 * its rigidbody's object; a collider whose rigidbody object has no CarTools is only logged.
 */
using UnityEngine;

public class Bound : MonoBehaviour {

    void OnTriggerEnter(Collider c)
    {
        CrossBound(c);
    }

    void OnTriggerStay(Collider c)
    {
        CrossBound(c);
    }
	
	void CrossBound(Collider c)
	{
		Transform tf = c.attachedRigidbody.transform;
		 CarTools tools = tf.GetComponent<CarTools>();
		if(tools == null)
		{
			MyDebug.Log("CrossBound : " + c.name);
			return;
		}
		tools.OnCrossBound();
	}
}
