/*
 * Swings a hanging balloon back and forth as a damped spring. FixedUpdate advances the spring's
 * angular speed and its angle, `degree`, from a spring pull, a damping drag and a term driven by
 * the yaw rate of the parent car's Rigidbody. Update turns that angle into this object's local
 * pitch. Start finds the Rigidbody and disables the component if there is none.
 */
using UnityEngine;
public class Balloon : MonoBehaviour
{//迷い玉

    #region variate

    float speed;

    float springForce;     //ばねの力
    float damperForce;     // 減衰力
    float inertiaForce;    // 慣性力

    public float springFactor = 3.0f; // たわみ度合い
    public float damperFactor = 1.0f; // 振幅の速さ
    public float inertiaFactor = 1.0f;// カーブを曲がっている時のたわみ度合い

    Transform mTransform;
    Rigidbody carRigidbody;

    float lastCarAngleSpeed = 0.0f;

    /// <summary>
    /// The balloon starts at full 45-degree tilt, so it swings back toward zero from the first
    /// physics step.
    /// </summary>
    float degree = 45;

    Vector3 eulerAngle = new Vector3(0, 90, 0);
    #endregion 
   
    //初期化
    void Awake()
    {
        mTransform = transform;
    }

    //初期化
    void Start()
    {
        carRigidbody = GetComponentInParent<Rigidbody>();
        if (carRigidbody == null)
            this.enabled = false;

        // Called directly, so the initial tilt shows before the first frame. This call still runs
        // even when the line above has just disabled the component.
        Update();
    }

    void Update()
    {
        {

            // The clamp limits only the shown pitch; `degree` itself can move past ±45.
            eulerAngle.x = Mathf.Clamp(degree, -45.0f, 45.0f);
            mTransform.localRotation = Quaternion.Euler(eulerAngle);

        }
    }

    // 慣性力の計算
    float CalcInertialForce()
    {
        float angleSpeed = carRigidbody.angularVelocity.y;
        float angleAcc = (angleSpeed - lastCarAngleSpeed) / Time.deltaTime;
        angleAcc = angleSpeed; //慣性力がおかしくて動きの全体感が不自然だったので修正済み
        lastCarAngleSpeed = angleSpeed;

        return -angleAcc * inertiaFactor;
    }

    //物理更新
    void FixedUpdate()
    {
        // 力の計算--------
        // ばね
        springForce = -degree * springFactor;

        // 摩擦力
        damperForce = -speed * damperFactor;

        // 慣性
        inertiaForce = CalcInertialForce();
        // 合成
        speed += (springForce + damperForce + inertiaForce) * Time.deltaTime;
        // Speed is updated before the angle, so the angle uses the new speed. From degree 45 and
        // speed 0, with dt 0.02 and no inertia, speed becomes -2.7 and degree becomes 44.946.
        degree += speed * Time.deltaTime;

    }
}
