/*
 * Spawns the race cars and keeps their live order. Slots 0 to 4 of the parallel arrays
 * carsGameObject, tools and ranks hold AI cars, and slot 5 holds the player. Awake sizes the
 * arrays, and Start fetches the start transforms, loads the player and, outside Timing games, the
 * AI cars, then re-ranks every half second. Ranking compares lap, waypoint index and distance to
 * target. The query methods read those ranks and refresh them first where order matters, while
 * knockout removal nulls a slot and shrinks carsNumber, which every rank loop relies on.
 */
using UnityEngine;
using System.Collections;

public class CarsManager : MonoBehaviour {
	//生成汽车的位置
	public Vector3[] startPosition;
	public Vector3 startEulerAngle;
	private Transform myTransform;
	public GameObject[] carsGameObject;
	private CarTools[] tools;
	/// <summary>
	/// ranks[i] belongs to slot i, and 1 is the leader. After a ranking pass, finished cars and
	/// empty slots hold -1. The zeros from Awake stay while carsNumber is 1 or less.
	/// </summary>
	public int[] ranks;
	private int numOfAI;
	/// <summary>
	/// Set to the AI count plus one in LoadAICar and lowered only by UnRegisterCar. Finished cars
	/// still count, so live ranks run up to carsNumber.
	/// </summary>
	public int carsNumber;

	public DebugType debugType;

	public static CarsManager Instance { get; private set; }

	#region start prop

	public void UseStartProp(PropType type)
	{
		const int slot = 5;
		tools[slot].propsController.UseProp(type);
	}

	#endregion


	// Use this for initialization
	private void Awake()
	{
		// Only the first instance becomes Instance; a later one logs the error but still sets up
		// its own arrays below.
		if(Instance == null)
		{
			Instance = this;
		}
		else
		{
			Debug.LogError("Too many CarsManager!");
		}
		
		myTransform = transform;
		// Six fixed slots: up to five AI cars at 0 to 4 and the player at 5.
		ranks = new int[6];
		carsGameObject = new GameObject[6];
		tools = new CarTools[6];
	}

	private Transform[] startTrans;

	void Start () {
		// startTrans has to be filled before either load below reads it.
		startTrans = StartPos.Instance.GetCurrentPath();
		LoadPlayerCar();

		// Timing games load only the player and never poll ranks, so carsNumber keeps whatever
		// value it had before Start.
		if(Singleton<GameData>.Instance.GetGameType() != GameType.Timing)
		{
			LoadAICar();
			InvokeRepeating("CheckCarsRank",0,0.5f);
		}
	}

	//**************************************************************

	public GameObject GetCarByIdx(int idx)
	{
		return carsGameObject[idx];
	}

	public GameObject GetUserCar()
	{
		return carsGameObject[5];
	}

	//返回在第一名的汽车
	public GameObject GetFirstCar()
	{
		// Once any car has finished, live ranks start above 1, so this then returns null.
		CheckCarsRank();
		return GetGameObjectByRank(1);
	}

	//输入某个排名，返回当前排名对应的汽车
	public GameObject GetGameObjectByRank(int rk)
	{
		// Returns the first slot holding that rank, or null when none does, for example for the
		// rank of a car that has finished.
		for(int i = 0; i < ranks.Length; ++i)
		{
			if(ranks[i] == rk)
			{
				return carsGameObject[i];
			}
		}
		return null;
	}

	//输入某辆汽车，返回该车的当前排名
	public int GetRank(GameObject obj)
	{	
		for(int i = 0; i < carsGameObject.Length; ++i)
		{
			// A car no longer in the array, such as one knocked out, gives -1. A finished car also
			// reads -1 after a ranking pass.
			if(carsGameObject[i] == obj) return ranks[i];
		}
		return -1;
	}

	public GameObject GetFrontCar(GameObject obj)
	{
		CheckCarsRank();
		int r = GetRank(obj);
		// Rank 3 yields the rank 2 car. If that place went to a finished car, the lookup finds
		// nothing and returns null.
		if(r == 1 || r < 0) return null;
		return GetGameObjectByRank(r - 1);
	}

	//获得比该车排名高的所有汽车
	public GameObject[] GetFrontAllCars(GameObject obj)
	{
		CheckCarsRank();
		int r = GetRank(obj);
		// Returns null, not an empty array, when no car is ahead; an unranked car, such as the only
		// one in a Timing level, has rank 0.
		if(r <= 1) return null;

		// Finished cars are unranked and live ranks start after them, so fewer than r - 1 ranked
		// cars may be ahead; the array is cut to those found.
		GameObject[] ret = new GameObject[r - 1];
		int j = 0;

		for(int i = 0; i < ranks.Length; ++i)
		{
			if(ranks[i] > 0 && ranks[i] < r)
			{
				ret[j++] = carsGameObject[i];
			}
		}
		System.Array.Resize(ref ret, j);
		return ret;
	}
		
	//将周围的车放入数组中
	public GameObject[] GetAroundCars(GameObject obj, float distSq = 20 * 20)
	{
		int i = 0;
		// Sized for every slot, then trimmed below. The default distSq of 400 means a radius of 20
		// units, compared squared to avoid a square root.
		GameObject[] ret = new GameObject[carsGameObject.Length];
		Vector3 point = obj.transform.position;

		for(int k = 0; k < carsGameObject.Length; ++k)
		{
			if(carsGameObject[k] == null || carsGameObject[k] == obj)
				continue;

			Vector3 v = carsGameObject[k].transform.position;
			if((v - point).sqrMagnitude < distSq)
			{
				ret[i++] = carsGameObject[k];
			}
		}

		// Null rather than an empty array when nobody is in range.
		if(i == 0) return null;

		GameObject[] tmp = new GameObject[i];
		System.Array.Copy(ret, tmp, i);

		return tmp;
	}
		
	public bool IsCarsAround(GameObject gameObj, float distSq)
	{
		Vector3 point = gameObj.transform.position;
		// Same test as GetAroundCars, but stops at the first car in range.
		for(int i = 0; i < carsGameObject.Length; ++i)
		{
			if(carsGameObject[i] == null || carsGameObject[i] == gameObj)
				continue;

			Vector3 v = carsGameObject[i].transform.position;
			if((v - point).sqrMagnitude < distSq)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool IsActiveCarsAround(GameObject gameObj, float distSq)
	{
		Vector3 point = gameObj.transform.position;
		for(int i = 0; i < carsGameObject.Length; ++i)
		{
			if(carsGameObject[i] == null || carsGameObject[i] == gameObj)
				continue;

			Vector3 v = carsGameObject[i].transform.position;
			if((v - point).sqrMagnitude < distSq)
			{
				// A dead car in range is passed over, so any live car near counts.
				if(!tools[i].isDead)
				{
					return true;
				}
			}
		}
		return false;
	}
		
	public void GetPlayerPropData(out PropType type, out int num)
	{
		// Unity's bool conversion of a component is false when it is null or destroyed, so a
		// missing player gives NULL and 0.
		if(tools[5])
			tools[5].GetPropType(out type, out num);
		else
		{
			type = PropType.NULL;
			num = 0;
		}
	}

	//**************************************************************

	//计算当前的排名
	public void CheckCarsRank()
	{
		// With one car or none there is no reranking, and ranks keep their previous values.
		if(carsNumber <= 1) return;
		
		//initial ranks
		for(int i = 0; i < 6; ++i)
		{
			ranks[i] = -1;
		}
		
		//if some of the cars finished, it will be the former ranks.
		int num = 0;
		for(int i = 0; i < 6; ++i)
		{
			// Finished cars own the leading places, so live ranks start after them: with two cars
			// finished, the best live car gets rank 3.
			if(carsGameObject[i] != null && tools[i].finished == true)
			{
				num++;
			}
		}

		// Each pass picks the best live car not yet ranked, so the loop expects carsNumber minus
		// finished cars to equal the live non-null slots.
		while(num < carsNumber)
		{
			int max = -1;
			for(int i = 0; i < 6; ++i)
			{
				if(carsGameObject[i] == null)
					continue;
				if(tools[i].finished || ranks[i] != -1)
					continue;
				// On a full tie IsBefore returns false, so the lower slot keeps the place.
				if(max == -1 || IsBefore(i,max))
				{
					max = i;
				}
			}
			ranks[max] = num+1;

			num++;
		}
	}

	/// <summary>
	/// Slot j is ahead when it has a higher lap, else a higher curIdx, else a smaller
	/// distToTargetSqr. For example, at lap 2 for both cars, curIdx 7 beats 5; at equal curIdx, a
	/// distance of 9 beats 16.
	/// </summary>
	private bool IsBefore(int j, int max)
	{
		if(tools[j].round > tools[max].round) return true;
		if(tools[j].round < tools[max].round) return false;

		if(tools[j].curIdx > tools[max].curIdx) return true;
		if(tools[j].curIdx < tools[max].curIdx) return false;

		if(tools[j].distToTargetSqr < tools[max].distToTargetSqr) return true;
		if(tools[j].distToTargetSqr > tools[max].distToTargetSqr) return false;

		return false;
	}

	public int GetPlayerRank()
	{
		// -1 when the player car is gone or has finished.
		if(tools[5] == null || tools[5].finished)
			return -1;
		return ranks[5];
	}

	public int GetPlayerLap()
	{
		if(tools[5] != null)
			return tools[5].round;
		// Lap 1 is reported while no player car is loaded.
		return 1;
	}

	//**************************************************************

	public bool GetRidLastCar(out GameObject go)
	{
		bool isUser = false;
		go = null;

		// The ranks read below are made afresh, so a car that has just passed the last one is safe.
		CheckCarsRank();

		//the carmanager will remove the last one
		for(int i = 0; i < 6; ++i)
		{
			// Live ranks end at carsNumber, so this is the last live car: with five cars in the
			// race, rank 5 goes and carsNumber becomes 4.
			if(ranks[i] == carsNumber)
			{
				go = carsGameObject[i];
				if(i == 5)
				{
					isUser = true;
				}
				// Knockout has to run before UnRegisterCar, which nulls tools[i].
				tools[i].Knockout();
				UnRegisterCar(i);
				break;
			}
		}
		if(isUser)
			MyDebug.Log("[Knock Out] Player!");

		bool knockoutFinished = false;
		//if there is only one car left, set it finished.
		if(carsNumber == 1)
		{
			knockoutFinished = true;
			for(int i = 0; i < 6; ++i)
			{
				if(tools[i])
				{
					tools[i].Finished();
				}
			}
			// With no argument, CancelInvoke stops every Invoke on this component, including the
			// CheckCarsRank polling.
			CancelInvoke();
		}
		// True only when this removal left a single car.
		return knockoutFinished;
	}

	//**************************************************************
	//****** LOADING CARS
	
	public void LoadPlayerCar() {
		GameObject car = LoadCar(PlayerData.Car);
		carsGameObject[5] = car;
		tools[5] = car.GetComponent<CarTools>();

		CarSetUp carSetup = car.GetComponent<CarSetUp>();
		
		Transform carTransform = car.transform;
		carTransform.parent = myTransform;
		// If GetCarNums() returns 6, the player starts at startTrans[5]. The player is lifted by
		// distOverGround, while AI cars are placed at their points as they are.
		int index = Singleton<GameData>.Instance.GetCarNums() - 1;
		carTransform.position = startTrans[index].position + new Vector3(0, carSetup.distOverGround, 0);
		carTransform.eulerAngles = startTrans[index].eulerAngles;

		GameObject driver = LoadCharacter(PlayerData.character);
		GameObject rogdoll = LoadRogdoll(PlayerData.character);
		carSetup.AddDriver(driver);
		carSetup.AddRogdoll(rogdoll);

		carSetup.InitCar(0, true);
		tools[5].characterName = PlayerData.character;
		tools[5].carName = PlayerData.Car;
	}

	public void LoadAICar() {
		int[] currentAICars = Singleton<GameData>.Instance.GetCurrentAICars();
		int[] currentCharacters = Singleton<GameData>.Instance.GetCurrentCharacters();
		
		numOfAI = currentAICars.Length;
		carsNumber = numOfAI + 1;
		
		// currentAICars may hold at most five entries; a sixth would overwrite the player in slot
		// 5.
		for (int i = 0; i < currentAICars.Length; i++) {
			GameObject car = LoadCar((CarName)currentAICars[i]);
			carsGameObject[i] = car;
			tools[i] = car.GetComponent<CarTools>();
			car.name = "AI_" + (i + 1);

			CarSetUp carSetup = car.GetComponent<CarSetUp>();
			
			Transform carTransform = car.transform;
			carTransform.parent = myTransform;
			carTransform.position = startTrans[i].position;
			carTransform.eulerAngles = startTrans[i].eulerAngles;
			
			GameObject driver = LoadCharacter((CharacterName)currentCharacters[i]);
			GameObject rogdoll = LoadRogdoll((CharacterName)currentCharacters[i]);
			carSetup.AddDriver(driver);
			carSetup.AddRogdoll(rogdoll);

			// Per-level strength is indexed by AI slot, while the player always gets 0.
			int level = Singleton<GameData>.Instance.levelDatas[GlobalData.SelectedLevel].carsLevel[i];
			carSetup.InitCar(level, false);
			tools[i].characterName = (CharacterName)currentCharacters[i];
			tools[i].carName = (CarName)currentAICars[i];
		}
	}
	
	public static GameObject LoadCar(CarName c) {
		string path = GameData.GetCarResourceName(c);
		Object obj = Resources.Load(path);
		if (obj == null) {
			Debug.LogError("Car resource not found!");
		}
		// Returns a new instance. LoadRogdoll below returns the loaded asset itself without
		// instantiating it.
		return Instantiate(obj) as GameObject;
	}
	
	public GameObject LoadCharacter(CharacterName cn) {
		string path = GameData.GetCharResourceName(cn);
		Object obj = Resources.Load(path);
		if (obj == null) {
			Debug.LogError("charAsset resource not found!");
		}
		return Instantiate(obj) as GameObject;
	}

	public GameObject LoadRogdoll(CharacterName cn) {
		string path = GameData.GetRogdollResourceName(cn);
		return Resources.Load(path) as GameObject;
	}

	/// <summary>
	/// carsGameObject and tools are cleared together, and every loop skips null slots.
	/// </summary>
	private void UnRegisterCar(int idx)
	{
		//be careful!! 'numOfAI' is very important. It is delayed using.
		if(idx != 5) numOfAI--;
		carsNumber--;
		carsGameObject[idx] = null;
		tools[idx] = null;
	}

	public void ResetCar(GameObject go)
	{
		StartCoroutine(Relive(go));
	}

	/// <summary>
	/// For 2 seconds of scaled time the car sits on the stealth layer and is transparent, then both
	/// are restored. The local tools shadows the field.
	/// </summary>
	private IEnumerator Relive(GameObject go)
	{
		CarTools tools = go.GetComponent<CarTools>();
		tools.SetLayer(CarTools.LAYER_STEALTH);
		tools.SetTransparent();

		yield return new WaitForSeconds(2);

		tools.ResetMat();
		tools.SetDefaultLayer();
	}

	public enum DebugType
	{
		NULL,
		AI,
		Player,
		OnlyPlayer
	}
}
