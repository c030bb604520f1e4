/*
 * Drives a computer-controlled car. Each frame, Update first runs Cheat, which may grant the car a
 * random prop on a timer. It then ticks a two-state machine (Ready, Drive) that Start builds.
 * While driving, CheckProp compares race ranks to decide whether the held prop is used or
 * discarded, and MoveToNextPos aims at the current waypoint and writes throttle, brake and steer
 * into public fields that GetInput hands out. OnCorner reuses the targetPos, relativeTargetPos and
 * dist2Target values that MoveToNextPos last computed. FixedRaycasts turns obstacle hits into a
 * separate steering value, newInputSteer.
 */
using UnityEngine;

public class AIPlayer : MonoBehaviour
{

    /// <summary>
    /// Built by MakeFSM from Start; Update, SetTransition and OnMessage all go through it.
    /// </summary>
    FSMSystem fsm;
    /// <summary>
    /// Upper bound on target speed: SetThrottle clamps every destination speed into
    /// 5..maxSpeed_mps.
    /// </summary>
    public float maxSpeed_mps = 30f;
    public float destVelo_mps;

    /// <summary>
    /// Driver outputs, kept in 0..1 for throttle and brake and -1..1 for steer by the clamps at the
    /// end of MoveToPoint and OnCorner; StopMove zeroes all three.
    /// </summary>
    public float throttleInput;
    public float brakeInput;
    public float steerInput;

    Transform myTransform;
    CarTools carTools;
    CarDynamics carDynamics;
    PropsController props;

    //internal
    float maxSteeringAngle;
    /// <summary>
    /// Ratio of 40 degrees to the car's maximum steer angle, e.g. a 20-degree car gives 2.
    /// </summary>
    float steeringAngleRatio = 1f;
    /// <summary>
    /// Start adds 0 to 3 seconds, so each car checks its prop every 6 to 9 seconds.
    /// </summary>
    float checkPropInterval = 6f;
    float lastTimeCheckProp;

    /// <summary>
    /// Set once in Start from the game type; it picks the cheat tables and timers.
    /// </summary>
    bool boss;

    void Awake()
    {
        myTransform = transform;
    }
    void Start()
    {
        MakeFSM();
        carTools = GetComponent<CarTools>();
        carDynamics = GetComponent<CarDynamics>();
        props = GetComponent<PropsController>();
        // OnCorner compares the turn angle to this value to decide on full lock.
        maxSteeringAngle = carDynamics.GetMaxSteerAngle();
        steeringAngleRatio = 40f / maxSteeringAngle;
        checkPropInterval += Random.Range(0f, 3f);
        boss = Singleton<GameData>.Instance.GetGameType() == GameType.Boss;

        // The first cheat comes 10 seconds in for boss games, and 8 to 18 seconds in otherwise.
        if(boss)
        {
            nextCheatTime = Time.time + 10f;
        }
        else
        {
            nextCheatTime = Time.time + 8f + Random.Range(0f, 10f);
        }
    }

    void Update()
    {
        // Cheat runs before the state machine, so a prop granted this frame can already be seen by
        // CheckProp if its interval has elapsed.
        Cheat();
        fsm.Update();
    }

    /// <summary>
    /// Table used in boss games while this car leads the race.
    /// </summary>
    PropType[] cheatProps1 = {
                            PropType.Mine, 
                            PropType.roadBlock,
                            PropType.banana
                             };

    /// <summary>
    /// Table used in boss games when this car is not leading; SeekerMissile appears twice, so it
    /// fills 2 of the 5 slots and is twice as likely as each other entry.
    /// </summary>
    PropType[] cheatProps2 = {
                            PropType.Charm,
                            PropType.ink,
                            PropType.UFO,
                            PropType.SeekerMissile,
                            PropType.SeekerMissile
                             };

    /// <summary>
    /// Table for non-boss games, with SeekerMissile again listed twice.
    /// </summary>
    PropType[] cheatProps3 = {
                            PropType.Charm,
                            PropType.ink,
                            PropType.Shield,
                            PropType.UFO,
                            PropType.SeekerMissile,
                            PropType.SeekerMissile,
                            PropType.Mine,
                            PropType.banana
                             };
    /// <summary>
    /// Ray lengths in world units for FixedRaycasts; side rays are shorter by default.
    /// </summary>
    public int wideRayDistance = 10;

    public int longRayDistance = 10;

    public int tightRayDistance = 10;

    public int sideRayDistance = 4;

    float nextCheatTime = 0;

    /// <summary>
    /// Each roll draws an index from a range at least twice the table length, and any index past
    /// the table means no prop, so most rolls give nothing. Example: boss game, not leading,
    /// SelectedLevel 20: more = 4, the range has 14 values and 5 hit, a 5/14 chance. When leading
    /// the odds are 3/6. Non-boss at level 30: more = 5, the range has 21 values and 8 hit.
    /// </summary>
    public void Cheat()
    {
        if (Time.time < nextCheatTime)
        {
            return;
        }

        if (boss)
        {
            // The timer is reset before the roll, so a miss still waits the full interval.
            nextCheatTime = Time.time + 10f;
            if (CarsManager.Instance.GetFirstCar() == gameObject)
            {
                int idx = Random.Range(0, cheatProps1.Length * 2);
                if (idx >= cheatProps1.Length)
                {
                    return;
                }
                props.OnGetProp(cheatProps1[idx], 1);
            }
            else
            {
                // Lower levels add more empty slots: level 0 adds 6 and level 50 adds 1.
                int more = (60 - GlobalData.SelectedLevel) / 10;
                int idx = Random.Range(0, cheatProps2.Length * 2 + more);
                if (idx >= cheatProps2.Length)
                {
                    return;
                }
                props.OnGetProp(cheatProps2[idx], 1);
            }
            MyDebug.Log("BossCheat !!!!");

        }
        else
        {
            // Non-boss games roll only every 15 seconds.
            nextCheatTime = Time.time + 15f;
            int more = (60 - GlobalData.SelectedLevel) / 6;
            int idx = Random.Range(0, cheatProps3.Length * 2 + more);
            if (idx >= cheatProps3.Length)
            {
                return;
            }
            props.OnGetProp(cheatProps3[idx], 1);
        }
        

    }
    public void CheckProp()
    {
        if (Time.time < lastTimeCheckProp + checkPropInterval)
        {
            return;
        }
        // The timestamp moves even when no prop is held, so a prop picked up just after a check
        // waits up to a full interval.
        lastTimeCheckProp = Time.time;
        if (props == null || props.currentProp == PropType.NULL)
        {
            return;
        }
        // isFirst tells whether the user's car is the race leader, not this car.
        bool isFirst = CarsManager.Instance.GetFirstCar() == CarsManager.Instance.GetUserCar();
        int myRank = CarsManager.Instance.GetRank(gameObject);
        int userRank = CarsManager.Instance.GetPlayerRank();
        // True when the user's rank value is lower than this car's.
        bool userFirst = userRank < myRank;
        switch (props.currentProp)
        {
            // Shield and the dropped hazards below are used only while the user is not ahead;
            // otherwise they are thrown away.
            case PropType.Shield:
                if (!userFirst)
                {
                    props.UseCurrentProp();
                }
                else
                {
                    props.DiscardProp();
                }
                break;
            case PropType.Mine:
            case PropType.banana:
            case PropType.roadBlock:
                if (!userFirst)
                {
                    props.UseCurrentProp();
                }
                else
                {
                    props.DiscardProp();
                }
                break;

            // These props are used only while the user is ahead of this car.
            case PropType.UFO:
            case PropType.Charm:
            case PropType.ink:
                if (userFirst)
                {
                    props.UseCurrentProp();
                }
                else
                {
                    props.DiscardProp();
                }
                break;
            // Used only when the user's car leads the whole race.
            case PropType.SeekerMissile:
                if (isFirst)
                {
                    props.UseCurrentProp();
                }
                else
                {
                    props.DiscardProp();
                }
                break;
            // Speed boosts are spent only where the current waypoint has no speed limit (a max of
            // 0 or less); on limited stretches they are discarded.
            case PropType.SpeedUpItem:
            case PropType.InvincibleSpeedUp:
                float maxSpeed = WayPointsMgr.Instance.GetMaxSpeed(carTools.curIdx);
                if (maxSpeed > 0)
                {
                    props.DiscardProp();
                }
                else
                {
                    props.UseCurrentProp();
                }
                break;
            // These are always discarded; a prop type with no case here stays held and is checked
            // again next interval.
            case PropType.Lightning:
            case PropType.Ninjutsu:
            case PropType.balloon:
            case PropType.robber:
                props.DiscardProp();
                break;

        }
    }

    /// <summary>
    /// Ready moves to Drive on StartRacing, and Drive moves back to Ready on FinishRacing.
    /// </summary>
    void MakeFSM()
    {
        ReadyState readyState = new ReadyState(this);

        readyState.AddTransition(Transition.StartRacing, StateID.Drive);
        DriveState driveState = new DriveState(this);
        driveState.AddTransition(Transition.FinishRacing, StateID.Ready);

        fsm = new FSMSystem();
        fsm.AddState(readyState);
        fsm.AddState(driveState);
    }

    public void SetTransition(Transition t)
    {
        fsm.PerformTransition(t);
    }
    public void MoveToNextPos()
    {
        MoveToNextPos(carTools.curIdx);
    }
    /// <summary>
    /// Aims at waypoint idx; carTools.curIdx itself is never advanced here.
    /// </summary>
    public void MoveToNextPos(int idx)
    {
        // The target is projected to the car's own height before going into local space, so only
        // the horizontal offset counts: x is to the right, z is forward.
        WayPointsMgr.Instance.GetPosition(idx, out targetPos);

        //transform to carTransform
        relativeTargetPos = myTransform.InverseTransformPoint(targetPos.x, myTransform.position.y, targetPos.z);
        relativeTargetPos.y = 0;
        dist2Target = relativeTargetPos.magnitude;

        // Within 2 units the waypoint counts as reached and the next one is tried; the recursion
        // goes on while consecutive waypoints lie that close.
        if (dist2Target < 2.0f)
        {
            // The corner ends at its waypoint, so the next one measures its own length.
            onCorner = false;
            MoveToNextPos(WayPointsMgr.Instance.NextIdx(idx));
            return;
        }

        MoveToPoint(idx);

        PointType pointType = WayPointsMgr.Instance.GetPointType(idx);

        
        switch (pointType)
        {
            case PointType.Normal:
                break;

            case PointType.Sand:
                break;

            case PointType.Cliff:
                break;
        }
      
    }


    /// <summary>
    /// Refreshed by each MoveToNextPos call and read afterwards by MoveToPoint and OnCorner; once
    /// MoveToPoint runs, dist2Target is at least 2.
    /// </summary>
    Vector3 targetPos;
    Vector3 relativeTargetPos;
    float dist2Target;
    /// <summary>
    /// Obstacle-avoidance steering written by FixedRaycasts.
    /// </summary>
    public float newInputSteer;
    bool raycasting;
    public LayerMask raycastLayers;

    /// <summary>
    /// Set by the first OnCorner call of a corner and cleared when MoveToNextPos reaches a
    /// waypoint, which makes the next OnCorner call measure a fresh length.
    /// </summary>
    private bool onCorner;
    private float totalDist;

    private void MoveToPoint(int idx)
    {        
        // Sine of the horizontal angle between the car's forward axis and the target, positive to
        // the right. Example: a target at local (3, 0, 4) gives dist 5 and sin 0.6.
        float sin = relativeTargetPos.x / dist2Target;
        float absSin = Mathf.Abs(sin);
        float velo_mps = carDynamics.carVeloMPS;
        // When the target is behind the car, it steers full +1 whichever side the target is on and
        // aims for a crawl of 5 m/s.
        if (relativeTargetPos.z < 0)
        {
            steerInput = 1.0f;
            destVelo_mps = 5;
        }
        else
        {
            // Steering is proportional to the sine, scaled by AISteerFactor, and clamped to -1..1
            // further down.
            steerInput = sin * carTools.AISteerFactor;
            destVelo_mps = GetDestVelo(velo_mps, absSin);
            float max = WayPointsMgr.Instance.GetMaxSpeed(idx);
            if (max > 0)
            {
                destVelo_mps = Mathf.Min(max, destVelo_mps);
            }
        }
        
        // A positive waypoint speed limit has already capped the destination speed above.
        SetThrottle(velo_mps, destVelo_mps);

        //assert
        brakeInput = Mathf.Clamp01(brakeInput);
        throttleInput = Mathf.Clamp01(throttleInput);
        steerInput = Mathf.Clamp(steerInput, -1, 1);
    }

    /// <summary>
    /// The speed is cut only past a sine of 0.6, which drops r from 1 to 0.92. Example: absSin 0.8
    /// gives r = 1 - 0.6 * 0.4 = 0.76, so 22.8 m/s with maxSpeed_mps 30. At absSin 1 r reaches 0.6,
    /// so the 0.5 floor is never reached.
    /// </summary>
    private float GetDestVelo(float velo_mps, float absSin)
    {
        if (absSin > 0.6f && dist2Target > 2.0f)
        {
            float r = Mathf.Clamp(1 - (absSin - 0.5f) / 0.5f * 0.4f, 0.5f, 1.0f);
            return maxSpeed_mps * r;
        }
        else
        {
            return maxSpeed_mps;
        }
    }

    private void SetThrottle(float velo_mps, float destVelo_mps)
    {
        // Speeds below 5 are raised to 5, which also keeps velo_mps above zero in the division
        // below.
        destVelo_mps = Mathf.Clamp(destVelo_mps, 5, maxSpeed_mps);
        if (velo_mps > destVelo_mps)
        {
            throttleInput = 0;
            // Brake is the relative overspeed, or the last brake grown by 10%, whichever is
            // larger, so braking firms up each call while the car stays too fast. Example: 25 m/s
            // against 20 gives 0.2; a previous brake of 0.3 gives 0.33.
            brakeInput = Mathf.Max((velo_mps - destVelo_mps) / velo_mps, brakeInput * 1.1f);
        }
        else
        {
            // At or below the target the car goes to full throttle and drops the brake at once.
            throttleInput = 1.0f;
            brakeInput = 0;
        }
    }

    /// <summary>
    /// Called by ReadyState on entry.
    /// </summary>
    public void StopMove()
    {
        brakeInput = throttleInput = steerInput = 0;
    }

    public void OnMessage(Telegram gram)
    {
        fsm.OnMessage(gram);
    }

    /// <summary>
    /// Copies the current outputs; it does not recompute them.
    /// </summary>
    public void GetInput(out float throttleInput, out float brakeInput, out float steerInput)
    {
        throttleInput = this.throttleInput;
        brakeInput = this.brakeInput;
        steerInput = this.steerInput;
    }

    /// <summary>
    /// Casts seven rays from the car's origin. Each hit adds a steering term that shrinks linearly
    /// from its full size at distance 0 to 0 at the ray's full length: ±0.5 for wide and side rays,
    /// ±1 for tight ones. Rays turned by a positive angle about up point to the car's right and
    /// give negative terms, so the sum pushes away from the nearer obstacles. Example: the +7 ray
    /// hitting at 5 of 10 gives Lerp(-1, 0, 0.5) = -0.5.
    /// </summary>
    void FixedRaycasts()
    {
        bool leftTightRayHit = false;
        bool rightTightRayHit = false;
        bool leftWideRayHit = false;
        bool rightWideRayHit = false;
        bool leftSideRayHit = false;
        bool rightSideRayHit = false;
        bool longRayHit = false;


        Vector3 fwd = transform.TransformDirection(new Vector3(0, 0, 1));
        RaycastHit hit;
        float LeftWideRayAng = 0;
        float LeftTightRayAng = 0;
        float RightTightRayAng = 0;
        float RightWideRayAng = 0;
        float LeftSideRayAng = 0;
        float RightSideRayAng = 0;

        // Debug rays appear only in the editor; every ray is drawn white or blue, then redrawn red
        // when it hits.
        Debug.DrawRay(transform.position, Quaternion.AngleAxis(25, transform.up) * fwd * wideRayDistance, Color.white);
        Debug.DrawRay(transform.position, Quaternion.AngleAxis(-25, transform.up) * fwd * wideRayDistance, Color.white);
        Debug.DrawRay(transform.position, Quaternion.AngleAxis(7, transform.up) * fwd * tightRayDistance, Color.white);
        Debug.DrawRay(transform.position, Quaternion.AngleAxis(-7, transform.up) * fwd * tightRayDistance, Color.white);
        Debug.DrawRay(transform.position, Quaternion.AngleAxis(0, transform.up) * fwd * longRayDistance, Color.blue);
        Debug.DrawRay(transform.position, Quaternion.AngleAxis(90, transform.up) * fwd * sideRayDistance, Color.white);
        Debug.DrawRay(transform.position, Quaternion.AngleAxis(-90, transform.up) * fwd * sideRayDistance, Color.white);

        //Raycast Left Wide
        if (Physics.Raycast(transform.position, Quaternion.AngleAxis(25, transform.up) * fwd, out hit, wideRayDistance, raycastLayers))
        {
            Debug.DrawRay(transform.position, Quaternion.AngleAxis(25, transform.up) * fwd * wideRayDistance, Color.red);
            LeftWideRayAng = Mathf.Lerp(-0.5f, 0.0f, hit.distance / wideRayDistance);
            leftWideRayHit = true;
        }
        else
        {
            LeftWideRayAng = 0;
            leftWideRayHit = false;
        }

        //Raycast Right Wide
        if (Physics.Raycast(transform.position, Quaternion.AngleAxis(-25, transform.up) * fwd, out hit, wideRayDistance, raycastLayers))
        {
            Debug.DrawRay(transform.position, Quaternion.AngleAxis(-25, transform.up) * fwd * wideRayDistance, Color.red);
            RightWideRayAng = Mathf.Lerp(0.5f, 0.0f, hit.distance / wideRayDistance);
            rightWideRayHit = true;
        }
        else
        {
            RightWideRayAng = 0;
            rightWideRayHit = false;
        }

        //Raycast Right Tight
        if (Physics.Raycast(transform.position, Quaternion.AngleAxis(7, transform.up) * fwd, out hit, tightRayDistance, raycastLayers))
        {
            Debug.DrawRay(transform.position, Quaternion.AngleAxis(7, transform.up) * fwd * tightRayDistance, Color.red);
            RightTightRayAng = Mathf.Lerp(-1.0f, 0.0f, hit.distance / tightRayDistance);
            rightTightRayHit = true;
        }
        else
        {
            RightTightRayAng = 0;
            rightTightRayHit = false;
        }

        //Raycast Left Tight
        if (Physics.Raycast(transform.position, Quaternion.AngleAxis(-7, transform.up) * fwd, out hit, tightRayDistance, raycastLayers))
        {
            Debug.DrawRay(transform.position, Quaternion.AngleAxis(-7, transform.up) * fwd * tightRayDistance, Color.red);
            LeftTightRayAng = Mathf.Lerp(1.0f, 0.0f, hit.distance / tightRayDistance);
            leftTightRayHit = true;
        }
        else
        {
            LeftTightRayAng = 0;
            leftTightRayHit = false;
        }

        //Raycast Right Side
        if (Physics.Raycast(transform.position, Quaternion.AngleAxis(90, transform.up) * fwd, out hit, sideRayDistance, raycastLayers))
        {
            Debug.DrawRay(transform.position, Quaternion.AngleAxis(90, transform.up) * fwd * sideRayDistance, Color.red);
            RightSideRayAng = Mathf.Lerp(-0.5f, 0.0f, hit.distance / sideRayDistance);
            rightSideRayHit = true;
        }
        else
        {
            RightSideRayAng = 0;
            rightSideRayHit = false;
        }

        //Raycast Left Side
        if (Physics.Raycast(transform.position, Quaternion.AngleAxis(-90, transform.up) * fwd, out hit, sideRayDistance, raycastLayers))
        {
            Debug.DrawRay(transform.position, Quaternion.AngleAxis(-90, transform.up) * fwd * sideRayDistance, Color.red);
            LeftSideRayAng = Mathf.Lerp(0.5f, 0.0f, hit.distance / sideRayDistance);
            leftSideRayHit = true;
        }
        else
        {
            LeftSideRayAng = 0;
            leftSideRayHit = false;
        }

        //Raycast Long
        if (Physics.Raycast(transform.position, Quaternion.AngleAxis(0, transform.up) * fwd, out hit, longRayDistance, raycastLayers))
        {
            Debug.DrawRay(transform.position, Quaternion.AngleAxis(0, transform.up) * fwd * longRayDistance, Color.red);
        }

        //Start effecting the steering
        if (leftWideRayHit || leftTightRayHit || rightTightRayHit || rightWideRayHit || rightSideRayHit || leftSideRayHit || longRayHit)
        {
            raycasting = true;
        }
        else
        {
            raycasting = false;
        }

        //Total effect of the steering
        if (raycasting)
        {
            // The sum is not clamped and can pass ±1 when several rays hit.
            newInputSteer = LeftWideRayAng + LeftTightRayAng + RightTightRayAng + RightWideRayAng + RightSideRayAng + LeftSideRayAng;
        }
        else
        {
            newInputSteer = 0;
        }
    }

    /// <summary>
    /// First call of a corner records its length from the previous to the current waypoint; later
    /// calls steer harder as the car nears the target.
    /// </summary>
    public void OnCorner(int idx)
    {
        // totalDist is measured from the previous waypoint to the targetPos that MoveToNextPos
        // last set, so MoveToNextPos must run first.
        if (!onCorner)
        {
            onCorner = true;
            Vector3 prePos;
            WayPointsMgr.Instance.GetPrePos(idx, out prePos);
            totalDist = GetDist(ref prePos, ref targetPos);
            steerInput = 0;
            throttleInput = 1.0f;
            brakeInput = 0;
        }
        else
        {
            float sin = relativeTargetPos.x / dist2Target;
            // Angle in degrees matches maxSteeringAngle; at or beyond it, either way, the car turns
            // full lock while coasting.
            float curveAngle = Mathf.Asin(sin) * Mathf.Rad2Deg;
            // Fraction of the corner still ahead, e.g. 4 of 10 units gives 0.4.
            float curveDist = dist2Target / totalDist;
            if (Mathf.Abs(curveAngle) >= maxSteeringAngle)
            {
                steerInput = Mathf.Sign(sin);
                throttleInput = 0;
                brakeInput = 0;
            }
            else
            {
                // Steering grows with the square of the angle ratio and as the car nears the
                // target. Example: 30 degrees with a 40-degree max gives 0.5625; at curveDist 0.4
                // that is 0.5625 * 0.6 = 0.3375.
                steerInput = Mathf.Pow(curveAngle / maxSteeringAngle, 2) * Mathf.Clamp01(1 - curveDist) * Mathf.Sign(sin);
                throttleInput = 1.0f;
                brakeInput = 0;
            }
        }

        //assert
        brakeInput = Mathf.Clamp01(brakeInput);
        throttleInput = Mathf.Clamp01(throttleInput);
        steerInput = Mathf.Clamp(steerInput, -1, 1);
    }


    /// <summary>
    /// Horizontal part of forward; it is not renormalized, so it is shorter than 1 when the car is
    /// pitched.
    /// </summary>
    public Vector3 GetForword()
    {
        Vector3 ret = myTransform.forward;
        ret.y = 0;
        return ret;
    }

    public float GetDist(ref Vector3 a, ref Vector3 b)
    {
        return (b - a).magnitude;
    }

}
