/*
 * Keeps small pools of broken-effect objects for three kinds: coco, box and gift. Awake
 * instantiates each pool from its prefab and deactivates every copy. Each Load method then hands
 * out the next copy in round-robin order and activates it. The three prefab fields must be
 * assigned before Awake runs. With a pool size of one, every call to a given Load method returns
 * the same object.
 */
using UnityEngine;

public class BrokenManager : MonoBehaviour
{
    public static BrokenManager Instance { get; private set; }
    void Awake()
    {
        if (!Instance)
            Instance = this;
        else
        {
            Debug.LogError("Too many BrokenManager!");
            Destroy(gameObject);
        }
        // Pool size per kind. A larger length gives that many instances, reused in rotation.
        cocoBrokens = new GameObject[1];
        for (int i = 0; i < cocoBrokens.Length; ++i)
        {
            cocoBrokens[i] = Instantiate(cocoBrokenPrefab) as GameObject;
            cocoBrokens[i].SetActiveRecursively(false);
        }

        boxBrokens = new GameObject[1];
        for (int i = 0; i < boxBrokens.Length; ++i)
        {
            boxBrokens[i] = Instantiate(boxBrokenPrefab) as GameObject;
            boxBrokens[i].SetActiveRecursively(false);
        }

        gitBrokens = new GameObject[1];
        for (int i = 0; i < gitBrokens.Length; ++i)
        {
            gitBrokens[i] = Instantiate(giftBrokenPrefab) as GameObject;
            gitBrokens[i].SetActiveRecursively(false);
        }
    }

    public GameObject cocoBrokenPrefab;
    public GameObject boxBrokenPrefab;
    public GameObject giftBrokenPrefab;

    GameObject[] cocoBrokens;
    GameObject[] boxBrokens;
    GameObject[] gitBrokens;

    /// <summary>
    /// Index of the next pooled object to hand out for each kind.
    /// </summary>
    int cocoIdx = 0;
    int boxIdx = 0;
    int giftIdx = 0;

    public GameObject LoadCocoBroken()
    {
        GameObject ret = cocoBrokens[cocoIdx];
        // Wraps back to the start of the pool. With a length of 3, idx goes 0, 1, 2, 0, so the
        // fourth call reuses the first object even if it is still active.
        cocoIdx = (cocoIdx + 1) % cocoBrokens.Length;
        ret.SetActiveRecursively(true);
        return ret;
    }

    public GameObject LoadBoxBroken()
    {
        GameObject ret = boxBrokens[boxIdx];
        boxIdx = (boxIdx + 1) % boxBrokens.Length;
        ret.SetActiveRecursively(true);
        return ret;
    }

    public GameObject LoadGiftBroken()
    {
        GameObject ret = gitBrokens[giftIdx];
        giftIdx = (giftIdx + 1) % gitBrokens.Length;
        ret.SetActiveRecursively(true);
        return ret;
    }
}
