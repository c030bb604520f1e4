/*
 * Disables the UIButton on this object at start and enables it again one second later.
 */
using UnityEngine;

public class EnableInAWhile : MonoBehaviour {

	void Start () {
        this.GetComponent<UIButton>().enabled = false;
        Invoke("EnableCollider", 1f);
	}

    void EnableCollider()
    {
        this.GetComponent<UIButton>().enabled = true;
    }
}
