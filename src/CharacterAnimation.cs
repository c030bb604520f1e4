/*
 * Turns a transform's yaw away from the car's steering, and swaps the body's material for a
 * transparent copy and back. SetTransparent must come before ResetMat, which restores prevMat.
 */
using UnityEngine;

public class CharacterAnimation : MonoBehaviour
{
    CarController carController;
    public Transform head;
    public Transform neck;
    float initHeadAngle;
    float initNeckAngle;

    public Renderer myRenderer;

    // Use this for initialization
    void Start()
    {
        if (head == null)
        {
            Debug.LogError("Character No Head?");
        }

        if (neck == null)
        {
            Debug.LogError("Character No neck?");
        }
        initHeadAngle = head.localEulerAngles.y;
        carController = GetComponentInParent<CarController>();
    }

    float angleVelocity;
    public void SetAngle(Transform t, float init)
    {
        Vector3 h = t.localEulerAngles;
        // Angles over 180 are mapped to negative values so the damping works in -180..180 and does
        // not sweep the long way round.
        if(h.y > 180)
        {
            h.y -= 360;
        }
        // The target is the initial yaw minus 8 degrees per unit of steering; one angleVelocity is
        // shared by every transform passed in.
        h.y = Mathf.SmoothDamp(h.y, init - 8 * carController.steering, ref angleVelocity, 0.1f);
        t.localEulerAngles = h;
    }

    Material prevMat;
    public void SetTransparent()
    {
        prevMat = myRenderer.material;
        Material invis = PropsSystem.Instance.GetInvisibleM();
        Material newM = Instantiate(invis) as Material;
        newM.mainTexture = myRenderer.material.mainTexture;
        myRenderer.material = newM;
    }

    public void ResetMat()
    {
        // The copy made by SetTransparent is released.
        Destroy(myRenderer.material);
        myRenderer.material = prevMat;
    }
}
