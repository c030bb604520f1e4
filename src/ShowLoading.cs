/*
 * Loading animation that scrolls a UIPanel's clip offset along x from -425 to -230 over time
 * seconds, then jumps back and repeats.
 */
using UnityEngine;

/// <summary>
/// loading动画
/// </summary>
public class ShowLoading : MonoBehaviour
{
    float speed;

    private UIPanel panel;

    public float time = 3.0f;

    private float left = -425;

    private float right = -230;

    private Vector2 offset = new Vector2(0,0);

    void Awake()
    {
        panel = GetComponent<UIPanel>();
        offset.y = panel.clipOffset.y;
        offset.x = left;
        panel.clipOffset = offset;
        // Units per second; with the default 3 seconds, (-230 - (-425)) / 3 = 65.
        speed = ((right - left) / time);
    }


    void Update()
    {


        float x = panel.clipOffset.x;

        // The reset happens only once x has passed right, so the offset can go one frame's step
        // beyond it.
        if (x > right)
        {
            offset.x = left;
        }
        else
        {
            offset.x = x + speed * Time.deltaTime;
        }

        panel.clipOffset = offset;
    }

}
