using UnityEngine;

/// <summary>
/// The on-screen joystick field of JoystickCarController; the car reads no input from it.
/// </summary>
public class JoystickController : MonoBehaviour {
}
