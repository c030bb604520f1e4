/*
 * Rotates the object about its own up axis by the horizontal drag distance divided by the screen
 * dpi (at least 100), times rotationSpeed.
 */
using UnityEngine;

public class DragCar : MonoBehaviour {
    private Transform mTransform;

    public float rotationSpeed = 100f;
    void Awake(){
        mTransform = transform;
    }


    void OnDrag(Vector2 delta){
        float dpi = Mathf.Max(Screen.dpi, 100);
		
        if (NGUITools.GetActive(this))
            mTransform.Rotate(Vector3.up, -delta.x / dpi * rotationSpeed, Space.Self);
    }
}
