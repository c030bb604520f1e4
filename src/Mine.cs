/*
 * A dropped mine that acts when a car drives into its trigger. It ignores its owner for 3 seconds
 * after being enabled. For any other car it reports a mine hit to that car's PropsController, then
 * spawns an explosion at its own position and removes itself.
 */
using UnityEngine;

public class Mine : MonoBehaviour {

    #region variate
    // 生成したプレイヤー（車）を取得
    public GameObject owner;
    public GameObject explosionPrefab;

    float startTime;
    #endregion

    // ObjectがEnableになった時とstartRacingする前のタイミング
    void OnEnable() {
        startTime = Time.time;
    }


    GameObject GetObj(Transform t) {
        while (t.GetComponent<Rigidbody>() == null) {
            if (t.parent)
                t = t.parent;
            else {
                Debug.LogError("can't find Car GameObject " + t.name);
                break;
            }
        }
        return t.gameObject;
    }

    void OnTriggerEnter(Collider c) {
        GameObject obj = GetObj(c.transform);

        // The timer is reset in OnEnable, so the grace period also restarts whenever the mine is
        // re-enabled.
        if (obj == owner && Time.time < startTime + 3) {
            //3秒ないならダメージを受けない
            return;
        }
        if (obj) {
            var propsCtrl = obj.GetComponent<PropsController>();
            if (propsCtrl) {
                //触り判定
                propsCtrl.OnPropAttack(PropType.Mine, owner);

            }
        }
        LifeEnd();
    }

    void LifeEnd() {
        // Spawned before Destroy so the explosion takes the mine's position and rotation.
        Instantiate(explosionPrefab, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
