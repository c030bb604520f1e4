/*
 * Sets up the scene in Awake. On High quality it starts a coroutine that reads a binary layout
 * file, named after the loaded level, from streaming assets and instantiates the scene prefabs
 * listed in it. On lower quality it loads nothing. It also keeps or destroys the child named
 * scene_B according to quality, adds the level's coin path in coin-mode game scenes, and on High
 * quality can swap the simple water for Water0. GenObject runs only once the file has arrived, so
 * its objects appear later than the results of the other Awake steps.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class LoadGameObjects : MonoBehaviour {
	
	public bool useWater4 = false;
	public GameObject simpleWater = null;
	
	string filePath = null;
	int cnt = 0;	//可持续加载多少物体 与质量有关
	byte[] androidData;
	BinaryReader br;
	
	void Awake(){
		LoadFromBinaryFile();
		SetSceneB();
		CheckCoin();
		CheckWater();
	}
	
	IEnumerator androidRead(){
		WWW www= new WWW(filePath);
		
		yield return www;
		
		// The reader exists only inside this coroutine and is closed right after GenObject.
		androidData =  www.bytes;
		if(androidData == null)
		{
			MyDebug.Print("File Not Exists! " + filePath);
			yield break;
		}
		
		MemoryStream ms = new MemoryStream(androidData);
		br = new BinaryReader(ms);
		
		this.GenObject();
		ms.Close();
		br.Close();
	}
	
	void CheckWater()
	{
		if(useWater4 && QualityManager.CurrentQuality == Quality.High)
		{
			string waterObj = "Water/Water0";
			UnityEngine.Object go = Resources.Load(waterObj);
			GameObject water = (Instantiate(go) as GameObject);
			// simpleWater must be assigned when useWater4 is on. The new water is placed 0.5 below
			// it and 235 further along both x and z, and then the simple water is destroyed.
			Vector3 waterPos = simpleWater.transform.position;
			waterPos.y -= 0.5f;
			waterPos.x += 235;
			waterPos.z += 235;
			water.transform.position = waterPos;
			Destroy(simpleWater);
			simpleWater = null;
		}
	}
	
	void GenObject()
	{
		// Record layout per group: an int count, then per prefab a name, an int vector count (three
		// per instance: position, rotation, scale) and nine floats per instance.
		for(int i = 0; i < cnt; ++i)
		{
			// cnt groups are read, and each group's prefabs go under a new child named by the
			// group index (for example "0").
			int splitGeo = br.ReadInt32();
			GameObject partent =  new GameObject(i.ToString());
			Transform trans = partent.transform;
			trans.position = Vector3.zero;
			trans.rotation = Quaternion.identity;
			trans.localScale = Vector3.one;
			trans.parent = this.transform;
			for(int j = 0; j < splitGeo; ++j)
			{
				string prefabName = br.ReadString();
				int geoNum = br.ReadInt32();
				// A vector count of 9 means 3 instances. A count that is not a multiple of 3 is
				// only logged, and the division below drops the remainder.
				if(geoNum % 3 != 0)
				{
					Debug.LogError("[Error Number] :" + geoNum);	
				}
				UnityEngine.Object prefab = Resources.Load("ScenePrefabs/" + prefabName);
				if(prefab == null)
				{
					Debug.LogError("[Resource Load Error] " + prefabName);
				}
				
				for(int k = 0; k < geoNum / 3; ++k)
				{
					Vector3 pos = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
					Vector3 rot = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
					Vector3 scale = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
					GameObject geo = (GameObject)Instantiate(prefab, pos, Quaternion.Euler(rot));
					geo.transform.localScale = scale;
					geo.transform.parent = trans;
				}
			}		
		}	
	}
	
	void LoadFromBinaryFile()
	{
		cnt = 0;
		
		// Low and Medium leave cnt at 0 and start no load; only High sets it to 1.
		if(QualityManager.CurrentQuality == Quality.Low)
			return ;
		
		if(QualityManager.CurrentQuality == Quality.Medium)
			return ;

		if(QualityManager.CurrentQuality == Quality.High)
			cnt = 1;
		
		filePath = Path.Combine(Application.streamingAssetsPath, Application.loadedLevelName) ;	
		StartCoroutine(androidRead());

	}
	
	void SetSceneB()
	{
		foreach (Transform child in this.transform)
		{
			if(child.name == "scene_B")
			{
				// scene_B stays active on Medium and High. On Low it is destroyed, and unused
				// assets are unloaded and garbage collected to free memory.
				if(QualityManager.CurrentQuality != Quality.Low)
				{
					child.gameObject.SetActiveRecursively(true);
				}
				else
				{
					//delete from parent
					Destroy(child.gameObject);
					Resources.UnloadUnusedAssets();	
					System.GC.Collect();
				}
			}
		}		
	}
	
	void CheckCoin()
	{
		if(!SceneManager.isUIScene && Singleton<GameData>.Instance.GetGameType() == GameType.Coin)
		{
			// The coin path prefab is chosen by level index, so level 3 loads CoinPath/CoinPath3.
			string coinObjName = "CoinPath/CoinPath" + Application.loadedLevel;
			UnityEngine.Object go = Resources.Load("CoinPath/CoinPath" + Application.loadedLevel);
			MyDebug.Assert(go, coinObjName);
			GameObject coin = (Instantiate(go) as GameObject);
			coin.transform.parent = this.transform;
		}
	}
}
