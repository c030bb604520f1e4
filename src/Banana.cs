/*
 * A dropped banana that acts when a car drives into its trigger. It ignores its owner for 3
 * seconds after being enabled. For any other car it reports a banana hit to that car's
 * PropsController, then destroys itself.
 */
using UnityEngine;

public class Banana : MonoBehaviour {

    #region variate
    // 生成したプレイヤー（車）を取得
    public GameObject owner;

    float startTime;
    #endregion 

      // ObjectがEnableになった時とstartRacingする前のタイミング
    void OnEnable()
    {
        startTime = Time.time;
    }

    GameObject GetObj(Transform t)
    {
        // Climbs from the hit collider to the first ancestor that has a Rigidbody. If none is
        // found, it logs an error and returns the topmost object.
        while (t.GetComponent<Rigidbody>() == null)
        {
            if (t.parent)
                t = t.parent;
            else
            {
                Debug.LogError("can't find Car GameObject " + t.name);
                break;
            }
        }
        return t.gameObject;
    }

    void OnTriggerEnter(Collider c)
    {
        GameObject obj = GetObj(c.transform);

        if (obj == owner && Time.time < startTime + 3)
        {
            //3秒ないならダメージを受けない
            return;
        }
        if (obj)
        {
            var propsCtrl = obj.GetComponent<PropsController>();
            if (propsCtrl)
            {
                //触り判定
                propsCtrl.OnPropAttack(PropType.banana, owner);

            }
        }
        // Runs even when the hit object has no PropsController, so any non-owner trigger contact
        // uses up the banana.
        LifeEnd();
    }

    //寿命
    void LifeEnd()
    {
        Destroy(gameObject);
    }
}
