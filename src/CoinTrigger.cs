/*
 * A coin pickup: the first car with CarTools on its rigidbody object to touch the coin hides it,
 * gets OnGetCoin and plays the coin sound.
 */
using UnityEngine;

public class CoinTrigger : MonoBehaviour {

	bool get;

	void OnTriggerEnter(Collider c)
	{
		GetCoin(c);
	}

	void GetCoin(Collider c)
	{
		Transform tf = c.attachedRigidbody.transform;
		CarTools tools = tf.GetComponent<CarTools>();
		if(tools == null)
		{
			Debug.LogError("Get Coin : " + c.name);
			return;
		}
		// The get flag lets only the first qualifying contact collect the coin, even if several
		// colliders enter.
		if(get)return;
		get = true;
		gameObject.active = false;
		tools.OnGetCoin();
		AudioManager.Instance.GetCoin();
	}
}
