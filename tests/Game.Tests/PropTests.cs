using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Props, the AI and the track rules, in level 2's race (RacingSpeed, 2 laps, three AI cars).
public class PropTests {
	static GameObject Me { get { return CarsManager.Instance.GetUserCar(); } }
	static GameObject Ai(int i) { return CarsManager.Instance.GetCarByIdx(i); }
	static PropsController P(GameObject car) { return car.GetComponent<PropsController>(); }
	static CarTools T(GameObject car) { return car.GetComponent<CarTools>(); }
	static int Layer(GameObject car) { return car.transform.Find("colliders").gameObject.layer; }
	const int Stealth = 10, CarLayer = 9;

	// Level 2 loaded after PlayWin, as a player reaches it; Go comes 4.2 s in, then the start-prop picker.
	static void Race(bool tilt = false) {
		Fresh.Start();
		if (tilt) PlayerData.controlType = ControlType.Acceleration;
		Fresh.Do("wait 3.5");
		PlayerPrefs.SetInt("PlayerTutorialState", (int)PlayerTutorialState.Finished);
		GlobalData.SelectedLevel = 2;
		SceneManager.MoveToGameScene(Singleton<GameData>.Instance.GetLevelScene(2));
		UnityEngine.Random.seed = 7; // after GameData's Awake, which seeds it from the clock
		Fresh.Do("wait 0.2");
	}

	static void Go(string button = "Continue") {
		Fresh.Do("wait 5");
		Assert.Equal(0, Time.timeScale);
		Fresh.Do("click " + button);
	}

	// The player's car is handed the prop as a pickup does, and the Prop button fires it.
	static void Fire(PropType type) {
		P(Me).OnGetProp(type, 1);
		Fresh.Do("click Prop");
		Assert.Equal(PropType.NULL, P(Me).currentProp);
	}

	// An AI car uses a prop as its CheckProp does.
	static void AiUses(GameObject ai, PropType type) {
		P(ai).OnGetProp(type, 1);
		P(ai).UseCurrentProp();
	}

	static void Put(GameObject car, GameObject by, float ahead) {
		car.transform.position = by.transform.position + by.transform.forward * ahead;
		car.transform.rotation = by.transform.rotation;
	}

	[Fact]
	public void APickupGivesAPropThatThePropButtonUses() {
		Race(true);
		Go();
		PropStar[] boxes = UnityEngine.Object.FindObjectsOfType(typeof(PropStar)).Cast<PropStar>().ToArray();
		Assert.Equal(9, boxes.Length);
		Fresh.Do("tilt -0.15");
		while (P(Me).currentProp == PropType.NULL && Time.time < 15)
			Fresh.Do("wait 0.02");
		// Level 2 is RacingSpeed: its boxes give speed-ups only.
		Assert.Equal(PropType.SpeedUpItem, P(Me).currentProp);
		GameObject box = boxes.OrderBy(b => Vector3.Distance(b.transform.position, Me.transform.position)).First().gameObject;
		Assert.False(box.activeSelf);
		Fresh.Do("wait 3");
		Assert.True(box.activeSelf);
		Fresh.Do("click Prop");
		Assert.Equal(PropType.NULL, P(Me).currentProp);
		Assert.Equal(90, Me.GetComponent<Drivetrain>().maxSpeed);
		Fresh.Do("wait 5.1");
		Assert.Equal(60, Me.GetComponent<Drivetrain>().maxSpeed);
	}

	[Fact]
	public void TheAiWaitsForGoDrivesTheLapsAndStopsWhenItFinishes() {
		Race();
		Fresh.Do("wait 3.5");
		Vector3 start = Ai(0).transform.position;
		Fresh.Do("wait 0.4");
		Assert.Equal(start, Ai(0).transform.position);
		Go();
		Fresh.Do("wait 1");
		Assert.True(Vector3.Distance(start, Ai(0).transform.position) > 3);
		// Ahead of the player, the AI raises a shield and throws a UFO away at its next check.
		P(Ai(0)).OnGetProp(PropType.Shield, 1);
		P(Ai(1)).OnGetProp(PropType.UFO, 1);
		Fresh.Do("wait 9");
		Assert.True(P(Ai(0)).isShield);
		Assert.NotEqual(PropType.UFO, P(Ai(1)).currentProp);
		Assert.False(P(Me).isOnUFO);
		AIPlayer ai = Ai(0).GetComponent<AIPlayer>();
		while (Time.time < 60 && !T(Ai(0)).finished)
			Fresh.Do("wait 0.5");
		Assert.Equal(1, T(Ai(0)).round);
		Fresh.Do("wait 2");
		Assert.Equal(0, ai.throttleInput + ai.steerInput);
		Assert.True(Ai(0).rigidbody.velocity.magnitude < 10);
		// Charm from behind reaches the live cars ahead; the finished one holds no rank.
		Fire(PropType.Charm);
		Assert.True(((UIShowPropAttack)UnityEngine.Object.FindObjectOfType(typeof(UIShowPropAttack))).fromYou.enabled);
	}

	[Fact]
	public void ABlockedOrWrongWayCarIsPutBackOnThePath() {
		Race();
		Go();
		Drivetrain drive = Me.GetComponent<Drivetrain>();
		drive.maxSpeed = 0;
		while (!T(Me).isDead && Time.time < 20)
			Fresh.Do("wait 0.02");
		Assert.True(Time.time > 9);
		Vector3 dir;
		WayPointsMgr.Instance.GetCurrentPathDir(T(Me).curIdx, out dir);
		Assert.True(Vector3.Dot(dir, Me.transform.forward) > 0.99f);
		Assert.Equal(Stealth, Layer(Me));
		drive.maxSpeed = 60;
		Fresh.Do("wait 2");
		Assert.False(T(Me).isDead);
		Assert.Equal(CarLayer, Layer(Me));

		Me.transform.rotation = Quaternion.LookRotation(-Me.transform.forward);
		Fresh.Do("wait 1.2");
		Assert.Equal("wrong direction!", ((GameMessageShow)UnityEngine.Object.FindObjectOfType(typeof(GameMessageShow))).gameInfoLabel.text);
		Fresh.Do("wait 3");
		Assert.True(T(Me).isDead);
		WayPointsMgr.Instance.GetCurrentPathDir(T(Me).curIdx, out dir);
		Assert.True(Vector3.Dot(dir, Me.transform.forward) > 0.99f);
	}

	[Fact]
	public void SpeedUpsAndNinjutsuMoveTheCarOnAndKeepItSafe() {
		Race();
		PlayerData.AddStartProp(PropType.SpeedUpItem, 1);
		Go("StartSpeedUp");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, PlayerData.GetStartProp(PropType.SpeedUpItem));
		Drivetrain drive = Me.GetComponent<Drivetrain>();
		Assert.Equal(90, drive.maxSpeed);
		Fresh.Do("wait 5.1");
		Assert.Equal(60, drive.maxSpeed);

		// The character's skill (Lighting's is a speed-up), once only, leaves the held prop alone.
		P(Me).OnGetProp(PropType.InvincibleSpeedUp, 1);
		Fresh.Do("click Skill");
		Assert.Equal(90, drive.maxSpeed);
		Assert.Equal(PropType.InvincibleSpeedUp, P(Me).currentProp);
		Assert.False(P(Me).invincible);
		Fresh.Do("wait 5.1", "click Skill");
		Assert.Equal(60, drive.maxSpeed);

		Fresh.Do("click Prop");
		Assert.Equal(90, drive.maxSpeed);
		Put(Ai(0), Me, -8);
		AiUses(Ai(0), PropType.SimpleMissile);
		Fresh.Do("wait 0.5");
		Assert.False(T(Me).isDead);
		Fresh.Do("wait 4.6");
		Assert.False(P(Me).invincible);
		Assert.Equal(60, drive.maxSpeed);

		Fire(PropType.Ninjutsu);
		Assert.Equal(Stealth, Layer(Me));
		Put(Ai(0), Me, -8);
		AiUses(Ai(0), PropType.SimpleMissile);
		Fresh.Do("wait 0.5");
		Assert.False(T(Me).isDead);
		Fresh.Do("wait 4.6");
		Assert.Equal(CarLayer, Layer(Me));
	}

	[Fact]
	public void AttackPropsHitTheCarsTheyAimAt() {
		Race(true);
		Go();
		Fresh.Do("wait 0.5");
		Put(Ai(0), Me, 12);
		Put(Ai(1), Me, -6);
		Put(Ai(2), Me, -12);
		Fire(PropType.SimpleMissile);
		Fresh.Do("wait 0.3");
		Assert.True(T(Ai(0)).isDead);
		Assert.False(T(Ai(0)).character.activeSelf);
		Fresh.Do("wait 3");
		Assert.False(T(Ai(0)).isDead);

		Put(Ai(1), Me, 25);
		Fresh.Do("wait 0.3");
		GameObject lead = CarsManager.Instance.GetFirstCar();
		Fire(PropType.SeekerMissile);
		SeekerMissile sm = (SeekerMissile)UnityEngine.Object.FindObjectOfType(typeof(SeekerMissile));
		Console.WriteLine("DBG lead " + lead.name + " " + lead.transform.position + " me " + Me.transform.position + " " + string.Join(",", CarsManager.Instance.ranks) + " target " + sm.target);
		for (int i = 0; i < 10; i++) { Fresh.Do("wait 0.1"); Console.WriteLine("DBG " + (sm ? sm.transform.position.ToString() : "gone") + " lead " + lead.transform.position + " " + T(lead).isDead + " " + T(Ai(0)).isDead + T(Ai(1)).isDead + T(Ai(2)).isDead); }
		Assert.True(T(lead).isDead);

		GameObject front = CarsManager.Instance.GetFrontCar(Me);
		Fire(PropType.UFO);
		Assert.True(P(front).isOnUFO);
		Assert.Equal(Stealth, Layer(front));
		Fresh.Do("wait 5.1");
		Assert.Equal(CarLayer, Layer(front));

		Put(Ai(1), Me, 10);
		Put(Ai(2), Me, 30);
		Fire(PropType.Lightning);
		Assert.Equal(Stealth, Layer(Ai(1)));
		Assert.Equal(CarLayer, Layer(Ai(2)));

		Fire(PropType.ink);
		Fresh.Do("wait 0.1");
		foreach (GameObject car in CarsManager.Instance.GetFrontAllCars(Me))
			Assert.Equal(0, car.GetComponent<CarController>().steering);

		Put(Me, Ai(2), 10);
		Fresh.Do("tilt -0.3", "wait 0.2");
		AiUses(Ai(1), PropType.Charm);
		Fresh.Do("wait 0.1");
		Assert.Equal(0.3f, Me.GetComponent<CarController>().steering, 3);
		AiUses(Ai(1), PropType.ink);
		Assert.True(Fresh.Shown("Ink(Clone)"));
		Fresh.Do("wait 5.1");
		Assert.False(Fresh.Shown("Ink(Clone)"));
		Assert.Equal(-0.3f, Me.GetComponent<CarController>().steering, 3);
	}

	[Fact]
	public void ShieldsBalloonsAndTrapsTakeOneHit() {
		Race();
		Console.WriteLine("R1 " + UnityEngine.Random.seed + " " + Time.time);
		Go();
		Console.WriteLine("R2 " + Time.time + " " + Me.transform.position+ " " + Ai(0).transform.position);
		Fresh.Do("wait 0.5");
		Fire(PropType.Shield);
		Put(Ai(0), Me, -8);
		AiUses(Ai(0), PropType.SimpleMissile);
		Fresh.Do("wait 0.3");
		Assert.False(T(Me).isDead);
		Assert.False(P(Me).isShield);

		Fire(PropType.balloon);
		Assert.NotNull(Me.GetComponentInChildren<Balloon>());
		Put(Ai(0), Me, -8);
		AiUses(Ai(0), PropType.SimpleMissile);
		Fresh.Do("wait 0.3");
		Assert.False(T(Me).isDead);
		Assert.Null(Me.GetComponentInChildren<Balloon>());

		Fire(PropType.Mine);
		Mine mine = (Mine)UnityEngine.Object.FindObjectOfType(typeof(Mine));
		Fresh.Do("wait 0.3");
		Assert.False(T(Me).isDead);
		Put(Ai(1), mine.gameObject, 0);
		Fresh.Do("wait 0.1");
		Assert.True(T(Ai(1)).isDead);

		Fire(PropType.banana);
		Banana banana = (Banana)UnityEngine.Object.FindObjectOfType(typeof(Banana));
		Put(Ai(2), banana.gameObject, 0);
		Fresh.Do("wait 0.1");
		Assert.True(Ai(2).GetComponent<Axles>().allWheels.All(w => w.banana));
		Fresh.Do("wait 3");
		Assert.DoesNotContain(Ai(2).GetComponent<Axles>().allWheels, w => w.banana);

		Vector3 behind = Me.transform.TransformPoint(new Vector3(0, 0, -2));
		Fire(PropType.roadBlock);
		BoxColliderTrigger block = (BoxColliderTrigger)UnityEngine.Object.FindObjectOfType(typeof(BoxColliderTrigger));
		Assert.True(Vector3.Distance(new Vector3(behind.x, 0, behind.z), block.transform.position) < 0.5f);

		Console.WriteLine("R3 " + Time.time + " " + Me.transform.position+ " " + Ai(0).transform.position);
		P(Me).OnGetProp(PropType.robber, 1);
		Fresh.Do("click Prop");
		Console.WriteLine("robber " + P(Me).currentProp);
	}
}
