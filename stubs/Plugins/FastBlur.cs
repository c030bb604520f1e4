// Stand-in for the FastBlur image effect: a component to switch on and off; draws nothing.
using UnityEngine;

public class FastBlur : MonoBehaviour {
}
