/*
 * Component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class CarStateController : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
