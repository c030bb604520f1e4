/*
 * Draws a minimap of the current race. It picks the map texture for the loaded scene and path,
 * then every 0.1 seconds moves a marker for each car from that car's world x and z position. Two
 * reference points per scene, each known in world and in UI space, give the offset and a single
 * scale between the two spaces. Markers are created on the first update and removed once their
 * car's object is gone.
 */
using System;
using UnityEngine;


[Serializable]
public class SceneMapData
{	
	public Vector2 pointAInWorld;
	public Vector2 pointAInUI;
	public Vector2 pointBInWorld;
	public Vector2 pointBInUI;
}

public class MapShow : MonoBehaviour
{   
    public SceneMapData[] mapData;

    Vector2 pointA3;
    Vector2 pointA2;
    Vector2 pointB3;
    Vector2 pointB2;

    bool hasInit;
    Transform[] uiCars;
    GameObject[] carsGameObjects;
    [SerializeField]
    GameObject AIPrefab, playerPrefab;


    float scale = 1.0f;
    
    /// <summary>
    /// Texture names are indexed by scene and path; null entries mark pairs that have no map.
    /// </summary>
    string[,] maps = new string[9, 3] {       
        {"1-1","1-2","1-3"},
        {"2-1","2-2","2-3"},
        {"3-1","3-2",null},
        {"4-1",null,null},
        {"5-1",null,null},
        {"6-1",null,null},
        {"7-1",null,null},
        {"8-1",null,null},
        {"9-1",null,null}
    };

	void Start () {
        uiCars = new Transform[6];

        // Scene and path numbers start at 1 while the arrays start at 0, so scene 1 with path 1
        // maps to "1-1".
        int sceneID = Application.loadedLevel - 1;
        int pathID = GameData.Instance.GetCurrentPath() - 1;
		
        pointA3 = mapData[sceneID].pointAInWorld;
        pointA2 = mapData[sceneID].pointAInUI;
        pointB3 = mapData[sceneID].pointBInWorld;
        pointB2 = mapData[sceneID].pointBInUI;

        // The scale is world units per UI unit, taken on the axis with the larger world
        // separation. World points (0,0) and (200,50) with UI points (10,10) and (110,35) give
        // 200/100 = 2.
        if (Mathf.Abs(pointB3.x-pointA3.x)>Mathf.Abs(pointB3.y-pointA3.y)) {
			scale = (pointB3.x-pointA3.x)/(pointB2.x-pointA2.x);	
		}else{
			scale = (pointB3.y-pointA3.y)/(pointB2.y-pointA2.y);
		}		
        float height = GetComponent<UITexture>().height;
        float width = GetComponent<UITexture>().width;
        // Shifting by half the texture size makes point A relative to the texture's centre.
        pointA2.x -= width/2f;
        pointA2.y -= height/2f;
		
        MyDebug.Assert(maps[sceneID, pathID] != null, "maps[sceneID,pathID] == null");
        Texture t = Resources.Load("UI/Map/" + maps[sceneID, pathID]) as Texture;

        GetComponent<UITexture>().mainTexture = t;
		
		
		InvokeRepeating("UIUpdate",0,0.1f);
	}
	

	void InitUICars(){
        carsGameObjects = CarsManager.Instance.carsGameObject;
		// Slots 0 to 4 hold AI markers for the cars that exist, and slot 5 holds the player
		// marker.
		for(int i=0;i<5;++i){
            if (carsGameObjects[i])
            {
                GameObject go = Instantiate(AIPrefab) as GameObject;
                uiCars[i] = go.transform;
                uiCars[i].parent = transform;
                uiCars[i].localRotation = Quaternion.identity;
                uiCars[i].localScale = Vector3.one;
            }
		}
        GameObject playerGo = Instantiate(playerPrefab) as GameObject;
        uiCars[5] = playerGo.transform;
        uiCars[5].parent = transform;
        uiCars[5].localScale = Vector3.one;

	}
	
	void UIUpdate(){
		if(!hasInit){
            InitUICars();		
			hasInit = true;
		}
        for (int i = 0; i < 6; i++)
        {
            if (uiCars[i])
            {
                // When a car is gone its marker is removed and the other markers still move.
                if (carsGameObjects[i] == null)
                {
                    Destroy(uiCars[i].gameObject);
                    uiCars[i] = null;
                    continue;
                }
                Vector3 v3 = carsGameObjects[i].transform.position;
                Vector2 pos3 = new Vector2(v3.x, v3.z);
                Vector2 pos2 = GetUIPos(pos3);
                uiCars[i].localPosition = new Vector3(pos2.x, pos2.y, 0);

            }
		}
        if (uiCars[5])
        {
            // Only the player marker turns, using 180 minus the car's yaw.
            uiCars[5].localEulerAngles = new Vector3(0, 0, 180 - carsGameObjects[5].transform.eulerAngles.y);
        }
	}

	Vector2 GetUIPos(Vector2 pos3){
	
		// With a scale of 2, world (100,20) becomes (50,10), which is added to point A.
		float x = (pos3.x - pointA3.x)/scale;
		float y = (pos3.y - pointA3.y)/scale;
		return pointA2 + new Vector2(x,y);
	}
}
