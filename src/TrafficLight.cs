/*
 * Start-light display driven by countdown numbers: Show turns the base on and every light off, and
 * SetLights changes which lights are lit at each step.
 */
using UnityEngine;

/// <summary>
/// 交通灯显示
/// </summary>
public class TrafficLight : MonoBehaviour
{
    public UITexture lightBase;

    public UISprite[] lights;

    private int countDown;


    public void Show()
    {
        lightBase.enabled = true;
        SetLights(0);
    }


    /// <summary>
    /// 灯显示
    /// </summary>
    /// <param name="countDown"></param>
    public void SetLights(int countDown)
    {
        // Steps build on each other: 1 lights index 3 onward, 2 then turns off 3 and 5 leaving 4,
        // and 3 turns 4 off and lights 0 to 2; any other value changes nothing.
        switch (countDown)
        {
            case 0:
                for (int i = 0; i < lights.Length; i++)
                {
                    lights[i].enabled = false;
                }
                break;

            case 1:
                for (int i = 3; i < lights.Length; i++)
                {
                    lights[i].enabled = true;
                }
                break;

            case 2:
                lights[3].enabled = lights[5].enabled = false;
                break;

            case 3:
                lights[4].enabled = false;
                for (int i = 0; i < 3; i++)
                {
                    lights[i].enabled = true;
                }
                break;
        }

    }


}
