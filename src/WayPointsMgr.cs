/*
 * Keeps the waypoint loop that cars follow and answers position queries about it. Start picks one
 * of three waypoint lists using GameData, unless an editor setting keeps the serialized choice. It
 * then copies the positions and measures each segment. Indices wrap modulo `len`, so the last
 * point links back to the first. Callers keep their own target index and advance it with
 * GetTargetIdx.
 */
using UnityEngine;

public class WayPointsMgr : MonoBehaviour
{
    //パスに沿ってキャラクタを動かす場合、WayPontを配置する
    //
    //[WayPointsMgr]に登録する順番は、登録した要素番号0=>1=>2・・・の順で回る
    //
    //問合せクラスは、実際の前後でパスを操作するのではなく座標等の情報を提供するだけ
    #region variate
    public WayPoint[] path;
    public Vector3[] wayPoints;
    public Vector3[] cacheNormal;
    float[] distBetweenPoints;
    public int len;  //wayPoints.Length

    /// <summary>
    /// Only 1, 2 and 3 select a list, namely pathA, pathB and pathC.
    /// </summary>
    public int currentPath = 1;

    //パス
    public WayPoint[] pathA;
    public WayPoint[] pathB;
    public WayPoint[] pathC;
    #endregion
    public static WayPointsMgr Instance { get; private set; }

    public void Awake() {
        if (Instance == null) {
            // The first instance to wake becomes the shared one; later instances log an error but
            // are not destroyed.
            Instance = this;
        }
        else {
            Debug.LogError("Too many EntityManager!");
        }
    }

    // Use this for initialization
    public void Start ()
    {
        Init();
        GetCurrentWayPoints();
    }

    private void Init() {
        if (MyDebug.UseEditorPathSetting) {
            return;
        }
        if (Singleton<GameData>.Instance) {
            currentPath = Singleton<GameData>.Instance.GetCurrentPath();
        }
        else {
            Debug.LogError("class GameData is null!");
        }
    }

    /// <summary>
    /// Draws in the editor only the points of the list chosen by currentPath.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (currentPath == 1)
        {
            for (int i = 0; i < pathA.Length; i++)
            {
                Gizmos.DrawSphere(pathA[i].pos.position, 0.5f);
            }
        }
        if (currentPath == 2)
        {
            for (int i = 0; i < pathB.Length; i++)
            {
                Gizmos.DrawSphere(pathB[i].pos.position, 0.5f);
            }
        }
        if (currentPath == 3)
        {
            for (int i = 0; i < pathC.Length; i++)
            {
                Gizmos.DrawSphere(pathC[i].pos.position, 0.5f);
            }
        }
    }

    void GetCurrentWayPoints()
    {
        switch (currentPath)
        {
            case 1:
                path = pathA;
                break;
            case 2:
                path = pathB;
                break;
            case 3:
                path = pathC;
                break;
        }
        len = path.Length;
        // With an empty path the arrays below are not created. GetTargetIdx checks `len` for this
        // case.
        if (len == 0)
            return;

        wayPoints = new Vector3[len];

        for (int i = 0; i < len; i++) {
            wayPoints[i] = path[i].pos.position;
        }

        cacheNormal = new Vector3[len];
        distBetweenPoints = new float[len];

        for (int i = 0; i < len; i++) {
            // Entry i is the length of the segment that ends at point i. Entry 0 pairs with the
            // last point; with len 4, PreIdx(0) is 3.
            distBetweenPoints[i] = Vector3.Distance(wayPoints[i], wayPoints[PreIdx(i)]);
        }
    }

    public PointType GetPointType(int idx) {
        return path[idx].pointType;
    }
    public int PreIdx(int curIdx) {
        // Adding `len` keeps the operand non-negative; with curIdx 0 and len 5 this gives 4.
        return (curIdx + len - 1) % len;
    }

    public int NextIdx(int curIdx) {
        return (curIdx + 1) % len;
    }

    /// 座標取得
    public void GetPosition(int curIdx, out Vector3 pos) {
        pos = wayPoints[curIdx];
    }
    public void GetPrePos(int curIdx, out Vector3 pos) {
        pos = wayPoints[PreIdx(curIdx)];
    }

    //指定番目の経路最大速度を返す
    public float GetMaxSpeed(int idx) {
        return path[idx].maxSpeed;
    }

    //指定番目の経路が崖かどうか
    public bool IsCliff(int idx) {
        return path[idx].pointType == PointType.Cliff;
    }

    //目的地点を通過したら次の要素番号に進める
    public void GetTargetIdx(ref int curIdx, Vector3 pos) {
        if (len == 0) {
            return;
        }
        int preIdx = PreIdx(curIdx);

        Vector3 d = wayPoints[curIdx] - wayPoints[preIdx];
        Vector3 v = wayPoints[curIdx] - pos;
        // A dot product of zero or less means pos is level with or past the target along the
        // segment's direction. With previous point (0,0,0), target (10,0,0) and pos (12,0,0) the
        // product is -20, so the index advances. It advances at most one step per call.
        if (Vector3.Dot(d, v) <= 0)
        {
            curIdx = NextIdx(curIdx);
        }
    }

    //目的地までの距離の二乗を求める
    public float GetDistToTargetSqr(int curIdx, Vector3 pos) {
        return (wayPoints[curIdx] - pos).sqrMagnitude;
    }

    //パス上の最近点を求める
    public void GetNearestPointOnPath(int curIdx, Vector3 pos, out Vector3 o) {
        float t = GetTargetDist(pos, curIdx);
        // h is the fraction of the segment still ahead. Unity's Lerp clamps h to [0,1], so the
        // result stays on the segment. With a segment length of 10 and a distance of 3, o sits 30%
        // of the way back from the target.
        float h = t / distBetweenPoints[curIdx];
        o = Vector3.Lerp(wayPoints[curIdx], wayPoints[PreIdx(curIdx)], h);
        o.y += 0.5f;
    }

    //パス方向に沿った目的地点までの距離を求める
    public float GetTargetDist(Vector3 pos, int curIdx) {
        // A zero x and z marks a direction that has not been computed yet; it is computed once and
        // then reused.
        if (0 == cacheNormal[curIdx].x && 0 == cacheNormal[curIdx].z) {
            cacheNormal[curIdx] = Vector3.Normalize(wayPoints[curIdx] - wayPoints[PreIdx(curIdx)]);
        }

        Vector3 d = wayPoints[curIdx] - pos;
        // Projects the offset to the target onto the segment direction. The result is positive
        // while pos has not reached the target.
        return Vector3.Dot(cacheNormal[curIdx], d);
    }

    //現在の経路の方向を求める
    public void GetCurrentPathDir(int curIdx, out Vector3 dir) {
        int preIdx = PreIdx(curIdx);
        dir = (wayPoints[curIdx] - wayPoints[preIdx]).normalized;
    }
}
