/*
 * Destroys its GameObject time seconds after Start, through a delayed call by name.
 */
using UnityEngine;

public class DelayDestory : MonoBehaviour
{

	public float time = 20.0f;
	// Use this for initialization
	void Start () 
    {
        Invoke("Destory", time);
	}
	
    void Destory()
    {
        Destroy(gameObject);
    }
}
