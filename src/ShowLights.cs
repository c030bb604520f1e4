/*
 * Blinks child sprites named Red and Yellow by swapping their sprite names every interval;
 * SetLightSpeed picks a fast or slow interval, or stops the blinking by disabling the component.
 */
using UnityEngine;



public class ShowLights : MonoBehaviour
{
    public enum ShineSpeed
    {
        Slow, Fast, Stop
    }

    private float nextTime;

    private UISprite[] lights;

    /// <summary>
    /// Seconds between swaps; 1.0 until SetLightSpeed sets 0.12 for Fast or 0.3 for Slow.
    /// </summary>
    private float interval = 1.0f;

    private bool flag = true;

    void Start()
    {
        // Children are collected once in Start, so sprites added later are not blinked.
        lights = GetComponentsInChildren<UISprite>();
    }


    public void SetLightSpeed(ShineSpeed sp)
    {
        if (sp == ShineSpeed.Fast)
        {
            interval = 0.12f;
            if (!enabled)
            {
                enabled = true;
            }

        }
        else if (sp == ShineSpeed.Slow)
        {
            interval = 0.3f;
            if (!enabled)
            {
                enabled = true;
            }
        }
        else
        {
            // Disabling the component stops Update, leaving the sprites on the names they last
            // had.
            enabled = false;
        }
    }


    void Update()
    {
        if (Time.time > nextTime)
        {
            flag = !flag;
            nextTime = Time.time + interval;
        }
        else
        {
            return;
        }


        for (int i = 0; i < lights.Length; i++)
        {
            if (lights[i].gameObject.name == "Red")
            {
                // While flag is true Red shows RedLight and Yellow shows YellowLight; while false
                // each shows the other colour's second sprite.
                if (flag)
                {
                    lights[i].spriteName = "RedLight";
                }
                else
                {
                    lights[i].spriteName = "YellowLight2";
                }
            }

            if (lights[i].gameObject.name == "Yellow")
            {
                if (flag)
                {
                    lights[i].spriteName = "YellowLight";
                }
                else
                {
                    lights[i].spriteName = "RedLight2";
                }
            }
        }
    }
}
