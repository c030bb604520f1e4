/*
 * When the user-controlled car enters this trigger with a waypoint index strictly between
 * curentIdxMin and target, its index jumps to target. AI cars and other indices are left
 * unchanged.
 */
using UnityEngine;

public class CutPath : MonoBehaviour
{
    public int target = 10;
    public int curentIdxMin = 1;
    void OnTriggerEnter(Collider other)
    {
        CarController myCarCon = other.attachedRigidbody.GetComponent<CarController>();
        CarTools myCarTool = other.attachedRigidbody.GetComponent<CarTools>();

        if (!myCarCon || !myCarTool || myCarCon.isUserControl == false)
        {
            return;
        }

        if (myCarTool.curIdx < target && myCarTool.curIdx > curentIdxMin)
        {
            myCarTool.curIdx = target;
        }
    }
}
