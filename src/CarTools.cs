/*
 * Tracks one car's race state: its waypoint progress, laps, death and respawn, transparency, fire
 * effects and results. Update runs only when the car is alive and unfinished, waypoints exist and
 * racing has started. Each frame it checks whether the car is flipped, blocked or facing the wrong
 * way, then refreshes its waypoint. Any failed check calls OnDead, then Relive, which picks a
 * respawn spot on the path. ReliveIE keeps the car stealthed and see-through until nearby cars
 * clear, then clears isDead. CarSetUp.InitCar supplies propsController, and CarSetUp supplies
 * character and rogdollPrefab.
 */
using UnityEngine;
using System.Collections;

public class CarTools : MonoBehaviour {

	// Misc things for car

	public delegate void delegate_OnDead();
	public delegate void delegate_OnLive();


	public CarName carName {get; set;}
	public CharacterName characterName {get; set;}

	// Car Animation
	[HideInInspector]
	public GameObject fire1 = null;
	[HideInInspector]
	public GameObject fire2 = null;

	public float AISteerFactor = 1.5f;
	public float distOverGround = 0.01f;
	/// <summary>
	/// Assigned in the Inspector. SetTransparent and ResetMat swap materials by index in this
	/// array.
	/// </summary>
	public Renderer[] renderers;

	/// <summary>
	/// Built in Start as 1 &lt;&lt; layer. For example, layer 8 gives mask 256, so the ground
	/// raycast only hits terrain.
	/// </summary>
	LayerMask ground = 0; //ground layer

	//character
	public GameObject character;
	public GameObject rogdollPrefab;
	GameObject rogdoll;


	RaycastHit hit;

	/// <summary>
	/// Seconds the car has stayed continuously rolled past the flip threshold.
	/// </summary>
	float flipResetTimer = 0.0f;

	/// <summary>
	/// Seconds of flipping or wrong-way driving allowed before the car is killed. Start lowers the
	/// wrong-way limit to 1.2 for AI cars. checkPosFrequence configures the Regulator that
	/// throttles waypoint updates.
	/// </summary>
	float flipTime = 2.0f;
	float wrongWayTime = 4.0f;
	float checkPosFrequence = 5;

	/// <summary>
	/// Seconds the car has faced against the path direction. It resets as soon as the car faces
	/// forward again.
	/// </summary>
	private float wrongWayResetTimer = 0.0f;

	private Regulator checkPosTimer;

	#region calls from outside
	/// <summary>
	/// Index of the waypoint the car is heading for. Relive can advance it, and crossing the finish
	/// line resets it to 0.
	/// </summary>
	public int curIdx;
	/// <summary>
	/// Squared distance to the target waypoint, refreshed every racing frame.
	/// </summary>
	public float distToTargetSqr;

	/// <summary>
	/// Laps counted so far. It is compared with GameManager.IsFinished when the car enters the
	/// finish zone.
	/// </summary>
	public int round;

	public bool finished;
	public bool isDead;

	public bool ShowCarData;

	int coinCollect = 0;

	
	/// <summary>
	/// Last non-cliff terrain type seen by CheckTerrain. It is used only to detect a change.
	/// </summary>
	PointType lastPointType;

	/// <summary>
	/// Set while a PullBack is pending, so repeated boundary hits schedule only one.
	/// </summary>
	bool isCrossBound;

	public float lastEnterTime;
	
	#endregion
	public static string LAYER_STEALTH = "Stealth";
	public static string LAYER_CAR = "Car";
	
	/// <summary>
	/// Invoked at the end of OnDead and from Relive before ReliveIE completes.
	/// </summary>
	public delegate_OnDead onDead_delegate = null;
	public delegate_OnLive onLive_delegate = null;


	#region some internal component , set by init script---------------

	private Transform myTransform;
	private Rigidbody body;
	private CarDynamics carDynamics;
	private Axles axles;
	public  PropsController propsController;
	public  CarSetUp carSetUp;

	#endregion ------------------------------------


	public void Start () 
	{
		myTransform = transform;
		// Fetched here in Start, so a car that is disabled before its first Start leaves these
		// fields null.
		body = rigidbody;
		carDynamics = GetComponent<CarDynamics>();
		axles = GetComponent<Axles>();
		carSetUp = GetComponent<CarSetUp>();

		checkPosTimer = new Regulator(checkPosFrequence);

		// AI cars are killed after 1.2 seconds facing the wrong way, instead of 4.
		if(! carDynamics.carController.isUserControl) {
			wrongWayTime = 1.2f;
		}

		int layer = LayerMask.NameToLayer(LayerName.TerrainLayer);
		ground = 1 << layer;
	}


	void Update () 
	{
		// The checks run in a fixed order, and any of them ends the frame early.
		if(isDead) {
			return;
		}

		if(WayPointsMgr.Instance.len == 0) {
			return;
		}

		if(!GameManager.Instance.startRacing) {
			return;
		}

		if(finished) {
			return;
		}

		CheckCar();
		CheckCarPosition();

		// Computed after CheckCar, because a respawn there may have changed curIdx.
		distToTargetSqr = WayPointsMgr.Instance.GetDistToTargetSqr(curIdx, myTransform.position);

		if(carDynamics.carController.isUserControl) {
			CheckTerrain();
		}
	}

	public void CheckCarPosition()
	{
		// The Regulator limits waypoint lookups to its configured frequency. GetTargetIdx then
		// updates curIdx by reference.
		if(!checkPosTimer.isReady()) {
			return;
		}

		WayPointsMgr.Instance.GetTargetIdx(ref curIdx, myTransform.position);
	}

	public void CheckTerrain()
	{
		PointType point = WayPointsMgr.Instance.GetPointType(curIdx);

		// Cliff points are ignored, so lastPointType keeps the previous type. Sand turns on
		// IsShowPath for every wheel, and any other type turns it off.
		if (lastPointType != point && point != PointType.Cliff)
		{
			bool showPath = point == PointType.Sand;
			for(int i = 0; i < axles.allWheels.Length; i++) {
				axles.allWheels[i].IsShowPath = showPath;
			}

			MyDebug.Log("Terrain Type Change : " + lastPointType + " -> " + point);
			lastPointType = point;
		}
	}

	public void CheckCar()
	{
		// The || short-circuits, so on a frame the car counts as flipped, the blocked and
		// wrong-way checks are skipped and the wrong-way timer does not advance.
		if (Check_If_Car_Is_Flipped () 
			|| carDynamics.Check_Car_If_Blocked()
				|| Checke_If_Wrong_Direction()
			) 
		{
			MyDebug.Log(carName + " CheckCar  Dead!" );
			OnDead();
			Relive(myTransform.position);
		}
	}

	bool Checke_If_Wrong_Direction()
	{
		Vector3 dir;
		// At waypoint 0 in scene index 5, the direction of the next segment is used instead.
		if(curIdx == 0&& Application.loadedLevel == 5)
			WayPointsMgr.Instance.GetCurrentPathDir(curIdx+1, out dir);
		else
			WayPointsMgr.Instance.GetCurrentPathDir(curIdx, out dir);

		// A negative dot product means the car faces more than 90 degrees away from the path.
		if(Vector3.Dot(dir, myTransform.forward) < 0) {
			wrongWayResetTimer += Time.deltaTime;
			if(carDynamics.carController.isUserControl 
			    && wrongWayResetTimer > 1.0f) {
				GameManager.Instance.ShowMessage("wrong direction!", -1);
			}
		}
		else {
			// The message is hidden only if the timer was high enough for it to have been shown.
			if(carDynamics.carController.isUserControl 
			    && wrongWayResetTimer > 0.99f) {
				GameManager.Instance.HideMessage();
			}

			wrongWayResetTimer = 0.0f;
		}

		// Returns true once and resets the timer. Facing backwards, the player sees the message
		// after 1 second and is killed after 4.
		if(wrongWayResetTimer > wrongWayTime) {
			if(carDynamics.carController.isUserControl) {
					GameManager.Instance.HideMessage();
			}

			wrongWayResetTimer = 0.0f;
			MyDebug.Log(carName + " Checke_If_Wrong_Direction");
			Debug.Log(dir);
			Debug.Log(myTransform.forward);
			return true;
		}

		return false;
	}

	bool Check_If_Car_Is_Flipped()
	{
		// localEulerAngles.z lies between 0 and 360, so this range means the car has rolled more
		// than 80 degrees either way.
		if (myTransform.localEulerAngles.z > 80 
			&& myTransform.localEulerAngles.z < 280)
		{
			flipResetTimer+= Time.deltaTime;
		}
		else {
			flipResetTimer = 0.0f;
		}

		if(flipResetTimer > flipTime) {
			MyDebug.Log(" Check_If_Car_Is_Flipped");
			return true;
		}

		return false;
	}
	

	#region collision


	public void OnCrossBound() {

		// Ignored while dead or while a pull-back is already scheduled.
		if(isDead || isCrossBound) {
			return;
		}
		MyDebug.Log("Cross Bound!");
		isCrossBound = true;

		if(carDynamics.carController.isUserControl) {
			GameManager.Instance.ShowMessage("out of bounds!", 1.5f);
		}

		Invoke("PullBack", 1.0f);
	}

	void PullBack() 
	{
		// If the car died in the meantime, nothing is done, because that death already started a
		// respawn.
		isCrossBound = false;
		if(!isDead) {
			OnDead();
			Relive(myTransform.position);
		}
	}

	public void OnGetCoin()
	{
		coinCollect++;
		GameManager.Instance.ShowCoin(coinCollect);
	}

	public void OnPortal(ref Vector3 destPos, ref Vector3 destAngle)
	{
		myTransform.position = destPos;
		myTransform.eulerAngles = destAngle;

		Vector3 vel = rigidbody.velocity;
		// The speed is kept but redirected along the new heading. A velocity of (3,0,4) becomes 5
		// units per second along forward.
		rigidbody.velocity = transform.forward * vel.magnitude;

		if(carDynamics.carController.isUserControl) {
			Camera.mainCamera.GetComponent<CarCameras>().SetLookAt();
		}
	}

	#endregion

	#region OnDead and relive

	public void OnDead() 
	{
		isDead = true;

		// Dynamics, controller and props are told in that order, then listeners are notified.
		carDynamics.OnDead();
		carDynamics.carController.OnDead();

		if(propsController) {
			propsController.OnDead();
		}

		if(onDead_delegate != null) {
			onDead_delegate();
		}
	}

	public void Relive(Vector3 lastPos)
	{
		// On a cliff waypoint the car is placed at that waypoint and curIdx advances. At the last
		// waypoint it goes back to the previous one. Otherwise it drops onto the nearest point of
		// the path to lastPos.
		if(WayPointsMgr.Instance.IsCliff(curIdx)) {
			ResetTransformToTargetPos();
		}
		else if(curIdx == WayPointsMgr.Instance.wayPoints.Length - 1) {
			ResetTransformToPrePos();
		}
		else {
			ResetTransformByLastPos(lastPos);
		}

		if(onLive_delegate != null) {
			onLive_delegate();
		}

		// isDead stays true until ReliveIE finishes, so Update stays paused during the respawn.
		StartCoroutine(ReliveIE());
	}

	/// <summary>
	/// The car stays on the stealth layer and see-through while it waits: 0.1 seconds, a further
	/// 1.5 for the player, then as long as other active cars are within 9 units. That last wait is
	/// limited to about 3 seconds in 0.1-second polls.
	/// </summary>
	IEnumerator ReliveIE() 
	{
		float cntTime = 0;

		SetLayer(LAYER_STEALTH);
		SetTransparent();

		yield return new WaitForSeconds(0.1f);

		//reset velocity
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;

		//Wait for fadeIn
		if(carDynamics.carController.isUserControl) {
			yield return new WaitForSeconds(1.5f);
		} 

		//check if car around
		while(CarsManager.Instance.IsActiveCarsAround(gameObject, 9)) {
			MyDebug.Log("Cann't Relive, CarsAround..., wait... ");
			yield return new WaitForSeconds(0.1f);
			cntTime += 0.1f;
			if(cntTime > 3.0f) {
				break;
			}
		}

		MyDebug.Log("Relive!!! ");
		ResetMat();
		SetDefaultLayer();
		carDynamics.Relive();
		carDynamics.carController.Relive();
		isDead = false;
	}

	public void OnBanana()
	{
		// Cancelling the pending reset means each hit restarts the 3-second slip from the latest
		// banana.
		CancelInvoke("CancelBanana");
		Wheel[] wheels = axles.allWheels; 
		foreach(Wheel wheel in wheels) {
			wheel.banana = true;
		}

		Invoke("CancelBanana", 3.0f);
	}

	public void CancelBanana()
	{
		Wheel[] wheels = axles.allWheels; 
		foreach(Wheel wheel in wheels) {
			wheel.banana = false;
		}
	}

	public void BlewUp()
	{
		if(isDead) {
			return;
		}

		MyDebug.Log(gameObject.name + " is Blew UP!!");
		
		// The position is captured before the explosion force moves the car, so the respawn uses
		// it.
		Vector3 lastPos = myTransform.position;

		character.SetActiveRecursively(false);

		//instantiate rogdoll
		rogdoll = GameObject.Instantiate(rogdollPrefab, character.transform.position + new Vector3(0, 0.3f, 0), character.transform.rotation) as GameObject;
		rogdoll.SetActiveRecursively(true);


		SetLayer(LAYER_STEALTH);

		// An upward modifier of 1 lifts the explosion point, so the car is thrown upward as well
		// as outward.
		body.AddExplosionForce(500000, transform.position, 10, 1);

		//let others know i'm dead!
	 	OnDead();

		//relive
		StartCoroutine(BlewupReStart(lastPos));
	}

	IEnumerator BlewupReStart(Vector3 lastPos)
	{
		// The player waits 3 seconds and AI cars wait 1.5 before the driver reappears and Relive
		// runs.
		if(carDynamics.carController.isUserControl) {
			yield return new WaitForSeconds(3.0f);
		}
		else {
			yield return new WaitForSeconds(1.5f);
		}
		character.SetActiveRecursively(true);

		rogdoll.SetActiveRecursively(false);
		Destroy(rogdoll);

		Relive(lastPos);
	}

	#endregion


	#region car game type related

	public void OnEnterFinishZone()
	{
		if(finished) {
			return;
		}

		// A lap counts only if the car is targeting the last waypoint. Otherwise the car is
		// passing the zone without completing a lap.
		if(curIdx != WayPointsMgr.Instance.wayPoints.Length-1) {
			MyDebug.Log("Not finished!");
			return;
		}

		curIdx = 0;
		// For example, with round 1, aRound is 2. If the race is not yet finished at 2 laps, round
		// becomes 2 and racing continues.
		int aRound = round + 1;

		if(!GameManager.Instance.IsFinished(aRound)) {
			round = aRound;

			if(carDynamics.carController.isUserControl) {
				GameManager.Instance.CheckFinalLap(aRound);
			}
			return;
		}

		Finished();
	}

	public void Finished() 
	{
		MyDebug.Log("[Finished] " + gameObject.name);
	
		finished = true;

		RecordResult();
		// The message is sent with -1 and this car's controller id.
		MessageSystem.Instance.MessageDispatcher(-1, carDynamics.carController.id, CarMessageType.FinishRacing);

		carDynamics.carController.SmoothStopCar();

		StartCoroutine(CallFinish());
	}

	IEnumerator CallFinish() 
	{
		// Waiting for the end of the frame lets the result recorded in Finished land first. Only
		// the player's car ends the game, with an extra second in Knockout mode.
		yield return new WaitForEndOfFrame();
		if(carDynamics.carController.isUserControl) {

			if(GlobalData.gameType == GameType.Knockout) {
				yield return new WaitForSeconds(1);
			}
			GameManager.Instance.FinishedGame();
		}
	}

	public void Knockout()
	{
		Finished();

		//auto out
		if(!carDynamics.carController.isUserControl) {
			// AI cars are deactivated 3 seconds later through DisActive.
			Invoke("DisActive", 3.0f);
		}

		MyDebug.Log("[Knockout] " + gameObject.name + " is Knockout!");
	}

	private void RecordResult()
	{
		RacingResultData result = new RacingResultData();
		result.carName = carName.ToString();
		result.characterName = characterName.ToString();
		// Timing and Coin games always record rank 1. Coin games also store the coin count in ext.
		if(GlobalData.gameType == GameType.Timing || GlobalData.gameType == GameType.Coin) {
			result.rank = 1;
		}
		else {
			result.rank = CarsManager.Instance.GetRank(gameObject);
		}

		if(GlobalData.gameType == GameType.Coin) {
			result.ext = coinCollect;
		}
		result.time = GameManager.Instance.GetRacingTime();
		result.isUser = carDynamics.carController.isUserControl;
		GameManager.Instance.RecordResult(result);
	}

	#endregion

	#region sand

	public void OnHitObject(float strength) 
	{
		if(carDynamics.carController.isUserControl) {
			Camera.main.SendMessage("OnHitObject");
			// SoundController is only added to the player's car, which is why this branch is
			// player-only.
			GetComponent<SoundController>().CollisionWithObject(strength);
		}
	}

	#endregion

	#region transparent
	public bool isTransparent;
	private Material[] materials;
	public void SetTransparent()
	{
		if(isTransparent) {
			return;
		}

		// At Low quality no transparency is applied, and ResetMat also returns early, so the two
		// stay matched.
		if(QualityManager.CurrentQuality == Quality.Low) {
			return;
		}

		isTransparent = true;

		Material bodyInvisibleMaterial = PropsSystem.Instance.GetBodyInvisibleM();
		Material tireInvisibleMaterial = PropsSystem.Instance.GetInvisibleM();
		// set car transparent
		materials = new Material[renderers.Length];
		for(int i = 0; i < renderers.Length; i++) {
			
			Renderer r = renderers[i];
			// Original materials are saved by renderer index so ResetMat can restore them.
			materials[i] = r.material;

			if(r.name.Contains("body")) {
				Color color = r.material.color;
				// Body renderers keep their RGB colour and texture but take the alpha of the
				// invisible material.
				color.a = bodyInvisibleMaterial.color.a;
				bodyInvisibleMaterial.color = color;
				bodyInvisibleMaterial.mainTexture = r.material.mainTexture;
				tireInvisibleMaterial.mainTexture = r.material.mainTexture; 
				r.material = bodyInvisibleMaterial;
			}
			else {
				r.material = tireInvisibleMaterial;
			}
		}

		if(character) {
			CharacterAnimation cAnim = character.GetComponent<CharacterAnimation>();
			if(cAnim) {
				cAnim.SetTransparent();
			}
		}
		
	}

	public Transform GetPlayerHead()
	{
		if(character) {
			CharacterAnimation cAnim = character.GetComponent<CharacterAnimation>();
			if(cAnim) {
				return cAnim.head;
			}
		}
		// Returns null when there is no driver or it has no CharacterAnimation.
		return null;
	}

	public void ResetMat()
	{
		if(!isTransparent) {
			return;
		}

		if(QualityManager.CurrentQuality == Quality.Low) {
			return;
		}

		isTransparent = false;
		
		for(int i = 0; i < renderers.Length; i++) {
			// Assumes renderers has not changed since SetTransparent filled materials.
			renderers[i].material = materials[i];
		}

		if(character) {
			CharacterAnimation cAnim = character.GetComponent<CharacterAnimation>();
			if(cAnim) {
				cAnim.ResetMat();
			}
		}
	}
	#endregion transparent

	#region relive methods 
	//reset position for relive
	public void ResetTransformByLastPos(Vector3 lastPos)
	{
		// Projects lastPos onto the current path segment and faces the car along it.
		Vector3 nearestPoint = Vector3.zero;
		WayPointsMgr.Instance.GetNearestPointOnPath(curIdx, lastPos, out nearestPoint);

		Vector3 dir;
		WayPointsMgr.Instance.GetCurrentPathDir(curIdx, out dir);
		ResetTransform(ref nearestPoint, ref dir);

	}

	//reset position for pass the current CheckPoint
	public void ResetTransformToPrePos() 
	{
		// Uses the previous waypoint's position with the current segment's direction. curIdx is
		// unchanged.
		Vector3 targetPos, dir;
		WayPointsMgr.Instance.GetPosition(WayPointsMgr.Instance.PreIdx(curIdx), out targetPos);
		WayPointsMgr.Instance.GetCurrentPathDir(curIdx, out dir);

		ResetTransform(ref targetPos, ref dir);
	}

	//reset position for pass the current CheckPoint
	public void ResetTransformToTargetPos() 
	{
		// The position comes from the current waypoint, but the direction comes from the following
		// segment, because curIdx advances in between.
		Vector3 targetPos, dir;
		WayPointsMgr.Instance.GetPosition(curIdx, out targetPos);
		curIdx = WayPointsMgr.Instance.NextIdx(curIdx);
		WayPointsMgr.Instance.GetCurrentPathDir(curIdx, out dir);
		ResetTransform(ref targetPos, ref dir);
	}


	//reset current position and velocity
	public void ResetTransform(ref Vector3 pos, ref Vector3 dir) 
	{
		// If the ground raycast misses, the car is placed at the curIdx waypoint instead. The car
		// is then lifted by carSetUp.distOverGround and turned to face dir. pos and dir are not
		// modified.
		rigidbody.velocity = Vector3.zero;
		rigidbody.rotation = Quaternion.identity;

		Vector3 posOverGround;
		bool isGround = GetGroundPos(pos, out posOverGround);
		if(! isGround) {
			Debug.LogError("NO Terrain Layer!!  : " + pos);
			WayPointsMgr.Instance.GetPosition(curIdx, out posOverGround);
		}


		myTransform.position = posOverGround + new Vector3(0, carSetUp.distOverGround, 0);
		myTransform.rotation = Quaternion.LookRotation(dir);
	}

	#endregion

	#region util functions

	public void SetLayer(string layerName)
	{
		// Changes the layer of every child collider's GameObject.
		int stealthLayer = LayerMask.NameToLayer(layerName);
		Collider[] cols = gameObject.GetComponentsInChildren<Collider>();
		foreach(Collider col in cols) {
			col.gameObject.layer = stealthLayer;
		}
	}

	public void SetDefaultLayer()
	{
		// Returns colliders to the Car layer after SetLayer moved them.
		int carLayer = LayerMask.NameToLayer(LAYER_CAR);
		Collider[] cols = gameObject.GetComponentsInChildren<Collider>();
		foreach(Collider col in cols) {
			col.gameObject.layer = carLayer;
		}
	}

	#region utility


	public bool GetCurrentGroundPos(out Vector3 pos)
	{
		return GetGroundPos(myTransform.position, out pos);
	}

	public bool GetGroundPos(Vector3 position, out Vector3 pos) {

		Vector3 driveOnTerrainPos = position;
		// The ray starts 3 units above the point and is 20 long, so it finds terrain from 3 above
		// to 17 below. On a miss it returns false with a zero vector.
		driveOnTerrainPos.y += 3.0f;

		if(Physics.Raycast(driveOnTerrainPos, Vector3.down, out hit, 20, ground))
		{
			pos = hit.point;
			return true;
		}

		pos = Vector3.zero;
		return false;
	}

	#endregion

	#endregion

	#region spoils info

	public void GetPropType(out PropType type, out int num)
	{
		// Reads the props controller's current prop and count, so propsController must be set.
		type = propsController.currentProp;
		num = propsController.numberOfProp;
	}

	#endregion

	#region Fire

	public void EnableFire(bool speedUp = false) 
	{
		//fire
		if(fire1PS == null && fire1 != null) {
			fire1PS = fire1.GetComponent<ParticleSystem>();
		}

		if(fire2PS == null &&  fire2 != null) {
			fire2PS = fire2.GetComponent<ParticleSystem>();
		}

		if(fire1PS) {
			fire1PS.Play();
		}

		if(fire2PS) {
			fire2PS.Play();
		}

		if(speedUp) {
			// Marks the fire as started by a speed-up.
			callBySpeedUp = true;
		}
	}

	bool callBySpeedUp = false;

	public void DisableFire(bool speedUp = false) 
	{
		// A plain call cannot stop fire started by a speed-up. A speed-up call always stops it and
		// clears the mark.
		if(speedUp || !callBySpeedUp) {
			if(fire1PS) {
				fire1PS.Stop();
			}
			
			if(fire2PS) {
				fire2PS.Stop();
			}
		}

		if(speedUp) {
			callBySpeedUp = false;
		}
	}
	private ParticleSystem fire1PS;
	private ParticleSystem fire2PS;

	#endregion

	#region show/hide render

	public void DisableRenders() 
	{
		// Covers every child renderer, including the driver.
		Renderer[] renders = GetComponentsInChildren<Renderer>();
		foreach(Renderer render in renders) {
			render.enabled = false;
		}
	}

	public void EnableRenders()
	{
		Renderer[] renders = GetComponentsInChildren<Renderer>();
		foreach(Renderer render in renders) {
			render.enabled = true;
		}
	}
	#endregion


	#region deactive gameobject

	//ReverseInvoke function: ( call by invoke time)
	private void DisActive() 
	{
		// Called by name through Invoke from Knockout.
		gameObject.SetActiveRecursively(false);
	}

	#endregion
}
