// Stand-in for the UnityCar plug-in's CarDynamics: a kinematic car driven by its CarController's input.
using UnityEngine;

public class CarDynamics : MonoBehaviour {
	public enum Controller { external, joystick, uiCar }

	public Controller controller;
	public CarController carController;
	public float airDensity = 1.2f;
	public Transform centerOfMass;
	public Skidmarks skidmarks;
	public float speed;      // km/h, as Drivetrain.maxSpeed
	public float carVeloMPS; // m/s

	const float MaxSteerAngle = 40;
	Rigidbody body;
	Drivetrain drivetrain;
	Axles axles;
	bool dead;
	float throttle, blockedTime;

	// Called by CarSetUp.InitCar right after the car is made, before any of its Starts.
	public void Init() {
		if (controller == Controller.joystick) {
			carController = gameObject.AddComponent<JoystickCarController>();
		}
		else if (controller == Controller.external) {
			carController = gameObject.AddComponent<AICarController>();
		}
	}

	void Start() {
		body = rigidbody;
		body.isKinematic = true; // moved here, not by the physics step
		drivetrain = GetComponent<Drivetrain>();
		axles = GetComponent<Axles>();
	}

	// The body's velocity holds the car's speed, so the game's slow-downs and resets act on it.
	void FixedUpdate() {
		if (controller == Controller.uiCar || carController == null) {
			return;
		}
		if (dead) {
			body.velocity = Vector3.zero;
			return;
		}
		float brake, steer, dt = Time.deltaTime;
		carController.GetCarInput(out throttle, out brake, out steer);
		float max = drivetrain.maxSpeed / 3.6f;
		if (axles.allWheels.Length > 0 && axles.allWheels[0].banana) {
			steer = 0;
			max *= 0.5f;
		}
		float v = body.velocity.magnitude;
		float target = throttle * max;
		v = Mathf.MoveTowards(v, target, (v < target ? max / 4 : 2 + brake * 15) * dt);

		transform.Rotate(0, steer * MaxSteerAngle * 2 * Mathf.Clamp01(v / 5) * dt, 0, Space.World);
		Vector3 fwd = transform.forward;
		fwd.y = 0;
		body.velocity = fwd.normalized * v;
		transform.position += body.velocity * dt;

		carVeloMPS = v;
		speed = v * 3.6f;
		blockedTime = throttle > 0.5f && v < 1 ? blockedTime + dt : 0;
	}

	public void OnDead() {
		dead = true;
		body.velocity = Vector3.zero;
		carVeloMPS = speed = blockedTime = 0;
	}

	public void Relive() {
		dead = false;
		body.velocity = Vector3.zero;
	}

	// Throttled but hardly moving for 3 s.
	public bool Check_Car_If_Blocked() {
		return blockedTime > 3;
	}

	public float GetMaxSteerAngle() {
		return MaxSteerAngle;
	}
}
