using UnityEngine;

/// <summary>
/// Base of the player's and the AI's car controllers. CarDynamics asks it for the input each physics
/// step: the subclass's GetInput, held back until Go and after the finish, then changed by props.
/// </summary>
public abstract class CarController : MonoBehaviour {
	public float steering;
	public bool isUserControl;
	public int id;

	protected CarTools carTools;
	protected Drivetrain drivetrain;
	protected CarDynamics cardynamics;
	protected bool braking, leftSteer, rightSteer, isDrifting;

	PropsController propsController;
	bool racing;
	bool stopping;
	float normalMaxSpeed;

	public virtual void Start() {
		carTools = GetComponent<CarTools>();
		drivetrain = GetComponent<Drivetrain>();
		cardynamics = GetComponent<CarDynamics>();
		propsController = GetComponent<PropsController>();
		// The AI registers in AICarController.Start; the player takes the user id here, so that
		// Ready and Go reach it too.
		if (isUserControl) {
			id = EntityManager.Instance.RegeisterUserCar(gameObject);
		}
	}

	protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);

	// Called by CarDynamics each physics step. Before Go the car is held on the brake.
	public void GetCarInput(out float throttleInput, out float brakeInput, out float steerInput) {
		if (!racing) {
			throttleInput = 0;
			brakeInput = 1;
			steerInput = 0;
			return;
		}
		float handbrake, clutch;
		bool startEngine;
		int gear;
		GetInput(out throttleInput, out brakeInput, out steerInput, out handbrake, out clutch, out startEngine, out gear);
		if (stopping) {
			throttleInput = 0;
			brakeInput = 0.3f;
		}
		if (propsController) {
			propsController.PropChangeInput(ref steerInput, ref brakeInput, ref throttleInput);
		}
		steering = steerInput;
	}

	public virtual void OnMessage(Telegram gram) {
		if (gram.type == CarMessageType.Ready) {
			racing = false;
		}
		else if (gram.type == CarMessageType.Go) {
			racing = true;
		}
	}

	#region touch input

	GameUIWin GetGameUI() {
		if (UIManager.Instance == null) {
			return null;
		}
		return (GameUIWin)UIManager.Instance.GetWindow(WindowName.GameUI);
	}

	public bool RegisterInputButton() {
		GameUIWin win = GetGameUI();
		if (win == null) {
			return false;
		}
		win.RegisterLeftSteerListener(OnLeftSteer);
		win.RegisterRightSteerListener(OnRightSteer);
		return true;
	}

	public bool RegisterBrakeButton() {
		GameUIWin win = GetGameUI();
		if (win == null) {
			return false;
		}
		win.RegisterBrakeListener(OnBrake);
		return true;
	}

	public void UnRegisterInputButton() {
		GameUIWin win = GetGameUI();
		if (win == null) {
			return;
		}
		win.UnRegisterLeftSteerListener(OnLeftSteer);
		win.UnRegisterRightSteerListener(OnRightSteer);
		leftSteer = rightSteer = false;
	}

	void OnLeftSteer(GameObject go, bool isPressed) {
		leftSteer = isPressed;
	}

	void OnRightSteer(GameObject go, bool isPressed) {
		rightSteer = isPressed;
	}

	void OnBrake(GameObject go, bool isPressed) {
		braking = isPressed;
	}

	#endregion

	public void StartDrift() {
		isDrifting = true;
	}

	public void EndDrift() {
		isDrifting = false;
	}

	// A speed-up raises the top speed by half until it ends.
	public void OnSpeedUp() {
		normalMaxSpeed = drivetrain.maxSpeed;
		drivetrain.maxSpeed = normalMaxSpeed * 1.5f;
	}

	public void OnSpeedUpEnd() {
		drivetrain.maxSpeed = normalMaxSpeed;
	}

	// After the finish the car lets go of the throttle and brakes gently to a halt.
	public void SmoothStopCar() {
		stopping = true;
	}

	public virtual void OnDead() {
		EndDrift();
	}

	public virtual void Relive() {
	}
}
