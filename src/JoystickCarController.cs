/*
 * Feeds the base car controller its per-frame driving input: full throttle unless the braking flag
 * is set, steering from either touch buttons or device tilt, and a fixed gear. Each GetInput call
 * first runs CheckControlType, which reads PlayerData.controlType, registers the matching buttons
 * until registration succeeds, and re-registers whenever the setting changes. After steering is
 * read, CheckDrift starts or ends drifting around a speed of 14.
 */
using UnityEngine;
using System;




public class JoystickCarController : CarController
{
    public JoystickController joystick;

    public ButtonBase left;

    public ButtonBase right;

    public ButtonBase speedUp;

    public ButtonBase missle;

    public Transform misslePos;

    public GameObject misslePrefab;

    private ControlType controlType;

    /// <summary>
    /// Stays false until a register call returns true, so registration is retried on every input
    /// frame until then.
    /// </summary>
    bool hasRegisterButton = false;


    float steeringRatio = 2;

    public void Awake()
    {
        isUserControl = true;
    }
    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput
        , out float handbrakeInput, out float clutchInput, out bool startEngineInput,out int targetGear)
    {
       
        CheckControlType();

        if (this.braking)
        {
            brakeInput = 1;
            throttleInput = 0;
        }
        else
        {
            brakeInput = 0;
            throttleInput = 1;
        }

        steerInput = 0;
        switch (controlType)
        {
            case ControlType.Touch:
                GetSteerFromTouch(out steerInput);
                break;
            case ControlType.Acceleration:
                GetSteerFromAcceleration(out steerInput);
                break;
        }

        CheckDrift();
        
        handbrakeInput = 0;
        clutchInput = 0;
        startEngineInput = false;
        // Keeps the drivetrain's current gear, so this input never requests a gear change.
        targetGear = drivetrain.gear;
    }

    void CheckControlType()
    {
        if (!hasRegisterButton)
        {
            controlType = PlayerData.controlType;

            if (controlType == ControlType.Touch)
            {
                hasRegisterButton = RegisterInputButton();
                RegisterBrakeButton();
            }
            else
            {
               hasRegisterButton = RegisterBrakeButton();
            }
        }
        

        // Leaving Acceleration registers the touch input buttons; any other change unregisters
        // them.
        if (controlType != PlayerData.controlType)
        {
            if (this.controlType == ControlType.Acceleration)
            {
                RegisterInputButton();
            }
            else
            {
                UnRegisterInputButton();
            }

            MyDebug.Log(" Control Type Change  :" + controlType + " -> " + PlayerData.controlType);
            controlType = PlayerData.controlType;
        }
    }

    void GetSteerFromAcceleration(out float steerInput)
    {
        steerInput = Input.acceleration.x;
        // Tilt values beyond ±1 are clamped, so a steep tilt gives the same input as full
        // steering.
        steerInput = Mathf.Clamp(steerInput,-1,1);
    }

    void GetSteerFromTouch(out float steerInput)
    {
        // Holding both buttons cancels out to straight ahead.
        if (this.leftSteer && this.rightSteer)
        {
            steerInput = 0;
        }
        else if (this.leftSteer)
        {
            steerInput = -1;
        }
        else if (this.rightSteer)
        {
            steerInput = 1;
        }
        else
        {
            steerInput = 0;
        }
    }

    /// <summary>
    /// Ramps with hold time dt: 0.15 gives 0.045, 2.15 gives 0.3 + 1.85/3.7 × 0.7 = 0.65, and 4 or
    /// more gives 1.
    /// </summary>
    public float GetSteerInput(float dt)
    {
        float a = 0.3f;
        float b = 0.3f;
        float t = 4;

        if (dt <= 0)
        {
            return 0;
        }
        if (dt < a)
        {
            return dt * b;
        }
        else if (dt < t)
        {
            return b + (dt - a) / (t - a) * (1 - b);
        }
        else
        {
            return 1;
        }
    }

    void CheckDrift()
    {
        if (cardynamics.carVeloMPS > 14 && !isDrifting)
        {
            steeringRatio = 1.5f;
            StartDrift();
        }

        // Drifting starts only above 14 and ends only below 14, so a speed of exactly 14 changes
        // nothing.
        if (cardynamics.carVeloMPS < 14 && isDrifting)
        {
            steeringRatio = 2.5f;
            EndDrift();

        }
    }
}
