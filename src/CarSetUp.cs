/*
 * Configures a spawned car. Awake caches the transform, CarTools and CarDynamics, so every later
 * call on this component depends on Awake having run first. InitCar then splits into a player
 * setup and an AI setup. Both paths attach a PropsController, set the Drivetrain top speed from
 * level data, initialise the dynamics and pass the props controller to CarTools. Other methods
 * attach the driver, ragdoll prefab, balloon and effect objects. Body colour is cycled through
 * GameData's palette and saved to PlayerData under carName.
 */
using UnityEngine;

public class CarSetUp : MonoBehaviour {

	/// <summary>
	/// Key used for every PlayerData and GameData lookup here, including the colour index, upgrade
	/// level and top speed.
	/// </summary>
	public CarName carName;
	public GameObject fire;
	/// <summary>
	/// Local offsets from the car for the fire instances. The right offset is used only when
	/// fireNum is exactly 2.
	/// </summary>
	public Vector3 leftFirePosition;
	public Vector3 rightFirePosition;
	public Vector3 balloonPosition;
	public GameObject skidPrefab;

	/// <summary>
	/// Local offset applied to the driver after AddDriver parents it to the car.
	/// </summary>
	public Vector3 characterPosition = new Vector3(0, 0.4f, 0);

	/// <summary>
	/// AddFire creates a second fire only when this equals 2. Any other value gives a single fire.
	/// </summary>
	public int fireNum = 2;

	/// <summary>
	/// Copied onto the PropsController near the end of InitCar.
	/// </summary>
	public Vector3 missilePos = new Vector3(0, 0.9f, 0.7f);

	public Vector3 seekerMisslePos = new Vector3(0, 1.5f, 0.7f);

	/// <summary>
	/// CarTools.ResetTransform adds this height to the ground hit point when it respawns the car.
	/// </summary>
	public float distOverGround;


	private GameObject character;
	private Transform myTransform;

	private CarTools carTools;
	private CarDynamics dynamics;

	/// <summary>
	/// Found lazily by FindCarRender on the first SetCarColor call.
	/// </summary>
	private Renderer carRender;

	/// <summary>
	/// Index most recently applied by SetCarColor(int). ChangeCarColor steps forward from it.
	/// </summary>
	private int colorIndex;

	#region initialize

	void Awake() 
	{
		myTransform = transform;
		carTools = GetComponent<CarTools>();
		dynamics = GetComponent<CarDynamics>();
	}

	/// <summary>
	/// A saved index of 0 returns early, so the material keeps its imported colour and PlayerData
	/// is not rewritten. Any other index goes through SetCarColor(int).
	/// </summary>
	void SetCarColor()
	{
		int index = PlayerData.GetCarColorIndex(carName);
		if (index == 0) {
			return;
		}

		SetCarColor(index);
	}

	//equip character's
	public void AddDriver(GameObject character)
	{
		// The local position and rotation are set after parenting, so they are relative to the car
		// rather than to the world.
		Transform characterTransform = character.transform;
		characterTransform.parent = myTransform;
		characterTransform.localPosition = characterPosition;
		characterTransform.localRotation = Quaternion.identity;

		//animation 
		carTools.character = character;
	}

	public void AddRogdoll(GameObject r)
	{
		// Only stores the prefab. CarTools.BlewUp instantiates it when the car explodes.
		carTools.rogdollPrefab = r;
	}

	public void AddShadowProjector()
	{
		// The prefab is loaded and a new projector instantiated on every call. Rotating it 90
		// degrees about local X points its forward axis downward, and it sits 1 unit up and 0.22
		// back.
		GameObject shadowProjector = Resources.Load("Cars/ShadowProjector") as GameObject;
		GameObject shadowProjectorObject = GameObject.Instantiate(shadowProjector) as GameObject;
		shadowProjectorObject.transform.parent = transform;
		shadowProjectorObject.transform.localEulerAngles = new Vector3(90, 0, 0);
		shadowProjectorObject.transform.localPosition = new Vector3(0, 1, -0.22f);
	}

	//InitialCar Properties
	//don't use Awake() to init car, let gamemanger handle this
	public void InitCar(int carLv, bool isPlayerCar = false) 
	{
		// The player path takes top speed from the saved upgrade level and ignores carLv. The AI
		// path uses carLv. On selected levels 0 and 1, AI speed is capped, so a level value of 75
		// becomes 68.
		PropsController propsController = null;

		if(isPlayerCar) {
			dynamics.controller = CarDynamics.Controller.joystick;

			propsController = gameObject.AddComponent<PlayerPropsController>();
			

			// Fire, skid marks and the shadow projector are all skipped at Low quality.
			if(fire && QualityManager.CurrentQuality != Quality.Low)
				AddFire();

			if(skidPrefab && QualityManager.CurrentQuality != Quality.Low)
				AddSkid();

			if(QualityManager.CurrentQuality != Quality.Low) {
				AddShadowProjector();
			}

			int level = PlayerData.GetCarLv(carName, CarUpadeteType.MaxSpeed);
			float maxSpeed = Singleton<GameData>.Instance.GetCarLvData(carName, CarUpadeteType.MaxSpeed, level);
			GetComponent<Drivetrain>().maxSpeed = maxSpeed;

			SetCarColor();

			//player can add sound
			gameObject.AddComponent<SoundController>();
		}
		else 
		{
			dynamics.controller = CarDynamics.Controller.external;
			propsController = gameObject.AddComponent<PropsController>();

			float maxSpeed = Singleton<GameData>.Instance.GetCarLvData(carName, CarUpadeteType.MaxSpeed, carLv);
			if(GlobalData.SelectedLevel <= 1 && maxSpeed > 68.0f) {
				maxSpeed = 68.0f;
			}

			GetComponent<Drivetrain>().maxSpeed = maxSpeed;
			
		}

		// propsController is assigned in both branches, so it is non-null here.
		propsController.seekerMisslePos = seekerMisslePos;
		propsController.missilePos = missilePos;

		// Init runs after the controller type is chosen above.
		dynamics.Init();
		carTools.propsController = propsController;
	}
	

	public void AddFire()
	{
		// The prefab's world rotation is captured before parenting and reapplied as a local
		// rotation. This keeps the prefab's authored orientation relative to the car.
		GameObject f = GameObject.Instantiate(fire) as GameObject;
		Transform t = f.transform;
		Vector3 r = t.eulerAngles;
		t.parent = myTransform;
		t.localPosition = leftFirePosition;
		t.localEulerAngles = r;
		carTools.fire1 = f;


		if(fireNum == 2) {
			GameObject f2 = GameObject.Instantiate(fire) as GameObject;
			Transform t2 = f2.transform;
			t2.parent = myTransform;
			t2.localPosition = rightFirePosition;
			// The second fire copies the first one's local angles, so both point the same way.
			t2.localEulerAngles = t.localEulerAngles;
			carTools.fire2 = f2;
		}
	}

	public void AddSkid()
	{
		// The skid instance is not parented to the car. Only its Skidmarks component is handed to
		// CarDynamics.
		GameObject s = GameObject.Instantiate(skidPrefab) as GameObject;
		dynamics.skidmarks = s.GetComponent<Skidmarks>();
	}


	public void SetOnBalloon(GameObject go)
	{
		// A null object is ignored, and any stored balloon reference is left as it was.
		if(go == null) {
			return;
		}

		Transform t = go.transform;
		t.parent = myTransform;
		t.localPosition = balloonPosition;

		// Kept so RemoveBalloon can destroy it later.
		balloon = go;
	}

	private GameObject balloon;
	public void RemoveBalloon()
	{
		if(balloon == null) {
			return;
		}

		//destroy all child
		Destroy(balloon);
	}

	#endregion

	#region UI Car

	/// <summary>
	/// Disabling CarTools stops its race-checking Update. The uiCar controller and the saved colour
	/// are then applied for display.
	/// </summary>
	public void SetUIMode()
	{
		carTools.enabled = false;
		dynamics.controller = CarDynamics.Controller.uiCar;
		SetCarColor();
	}
	#endregion
	#region change car color
	/// <summary>
	/// If several child renderers have "body" in their name, the last one found wins. If none
	/// match, carRender stays null.
	/// </summary>
	private void FindCarRender()
	{
		Renderer[] renders = gameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renders) {
			if(r.name.Contains("body")) {
				carRender = r;
			}
		}
	}

	/// <summary>
	/// The index wraps around the palette. With 3 colours, index 2 steps to 0.
	/// </summary>
	public void ChangeCarColor()
	{
		Vector3[] carColors = GameData.GetCarColors(carName);
		SetCarColor((colorIndex + 1) % carColors.Length);
	}

	/// <summary>
	/// Unlike the parameterless overload, index 0 is applied here. Every call also persists the
	/// index to PlayerData.
	/// </summary>
	public void SetCarColor(int index)
	{
		if(carRender == null) 
		{
			FindCarRender();
		}

		MyDebug.Assert(carRender);
		// Renderer.material gives this renderer its own material instance, so other cars sharing
		// the asset keep their colour.
		carRender.material.color = GameData.GetCarColor(carName, index);

		colorIndex = index;

		PlayerData.SetCarColorIndex(carName, colorIndex);
	}
	#endregion
}
