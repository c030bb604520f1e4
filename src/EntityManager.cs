/*
 * Keeps a scene-wide registry that maps integer IDs to GameObjects, reached through the static
 * Instance set in Awake. The user car always uses ID 10. AI IDs are handed out by counting up from
 * 100. GetAllCarsID rebuilds the full ID list from that counter, not from the registry.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityManager : MonoBehaviour
{
    public static EntityManager Instance
    {
        get;
        private set;
    }

    public int MaxAICarID
    {
        get;
        private set;
    }

    public const int InitAICarID = 100;
    public const int UserCarID = 10;

    private Dictionary<int, GameObject> entityMap = new Dictionary<int, GameObject>(); 

    public void Awake ()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.LogError("Too many EntityManager!");
        }
        MaxAICarID = InitAICarID;
    }

    /// <summary>
    /// The post-increment returns the current counter and then advances it, so the first call
    /// yields 100 and the next yields 101.
    /// </summary>
    public int GetID()
    {
        return MaxAICarID++;
    }

    public void Register(int id, GameObject go)
    {
        if(go == null)
        {
            Debug.LogError("EntityMannager Error: Register() GameObject is null");
            return;
        }

        // On a duplicate ID the first registered object is kept and the new one is ignored.
        if (entityMap.ContainsKey(id))
        {
            Debug.LogError("EntityMannager Error: Register() GameObject " + go.name + " exits ");
            return;
        }
        entityMap.Add(id, go);
    }

    public int RegeisterUserCar(GameObject go)
    {
        Register(UserCarID, go);
        return UserCarID;
    }

    public void UnRegister(int id)
    {
        if (!entityMap.ContainsKey(id))
        {
            Debug.LogWarning("EntityMannager Error: UnRegister() id  " + id + " doesn't exit");
            return ;
        }
        entityMap.Remove(id);
    }

    public GameObject GetGameObjectById(int id)
    {
        if (!entityMap.ContainsKey(id))
        {
            Debug.LogWarning("EntityMannager Error: GetGameObjectById() id  " + id + " doesn't exit");
            return null;
        }
        return entityMap[id];
    }


    /// <summary>
    /// Returns all cars ID. The userCar id will be at [0], and then AI car id
    /// </summary>
    /// <returns>The all cars ID.</returns>
    public int[] GetAllCarsID()
    {
        // After two GetID calls MaxAICarID is 102, so the array has 3 slots holding 10, 100 and
        // 101. With no calls it holds only 10.
        int[] ids = new int[1 + MaxAICarID - InitAICarID];
        ids[0] = UserCarID;
        for (int i = 1; i < ids.Length; i++)
        {
            ids[i] = InitAICarID + i - 1 ;
        }
        
        return ids;
    }
}
