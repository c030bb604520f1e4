/*
 * Turns the Projector on or off every half second from the transform's x rotation. It is off below
 * 40° or above 140°, on between 40° and 90°, and unchanged in between.
 */
using UnityEngine;

public class ProjectorController : MonoBehaviour
{
    Projector pj;

    Transform mTransform;

    bool pjEnabled = true;
	// Use this for initialization
	void Start () {
        // The first call comes after 0.1 s, when the Start lines below have already set pj.
        this.InvokeRepeating("CheckProject", 0.1f, 0.5f);

        pj = GetComponent<Projector>();
        mTransform = transform;
    }

    void CheckProject()
    {
        float absAngle = Mathf.Abs(mTransform.eulerAngles.x);
        if (absAngle < 40 || absAngle > 140)
        {
            if (pjEnabled)
            {
                pjEnabled = false;
                pj.enabled = false;
            }
        }

        if (absAngle > 40 && absAngle < 90)
        {
            if (!pjEnabled)
            {
                pjEnabled = true;
                pj.enabled = true;
            }
        }
    }
}
