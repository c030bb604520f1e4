/*
 * Spins its object about z at 100 degrees per second using NGUI real time.
 */
using UnityEngine;

public class LightRotation : MonoBehaviour
{
    Transform mTransform;
    void Start()
    {
        mTransform = transform;
    }

    void Update()
    {
        mTransform.Rotate(0, 0, -100 * RealTime.deltaTime);
    }
}
