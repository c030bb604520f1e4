using UnityEngine;

//空气阻力
public class AerodynamicResistance : MonoBehaviour {
	public float dragForce;//阻力
	public float Cx = 0.3f;  //阻力系数 汽车有很多不同的形式 阻力系数也不一样
	public float Area = 1.858f; //迎风面积
	Rigidbody body; //刚体
	CarDynamics cardynamics;
	
	// Use this for initialization
	void Start () {
		body = rigidbody;
		cardynamics = GetComponent<CarDynamics>();
	}

	// Update is called once per frame
	void FixedUpdate () {
		// Near standstill (speed about 0.03 m/s) the drag is zero, which also avoids normalizing a
		// near-zero velocity.
		if (body.velocity.sqrMagnitude <= 0.001f) {
			dragForce = 0;
		} else {
			// Drag = 0.5 * Cx * Area * density * v². With density 1.2 and v = 30, that is about
			// 301 N.
			dragForce = 0.5f * Cx * Area * cardynamics.airDensity * body.velocity.sqrMagnitude; //空气阻力
		}
		body.AddForce (-dragForce * body.velocity.normalized);  //作用在质心上
    }
}
