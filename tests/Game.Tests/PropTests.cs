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
	// The bounds are off, so the player's car, driven straight on, is not pulled back onto the track.
	static void Race(bool tilt = false) {
		Fresh.Race(2, 7, tilt ? ControlType.Acceleration : ControlType.Touch);
		GameObject.Find("Bounds").SetActive(false);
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

	// Puts a car on waypoint i, heading for the next one.
	static void OnPath(GameObject car, int i) {
		Vector3 at, next;
		WayPointsMgr.Instance.GetPosition(i, out at);
		WayPointsMgr.Instance.GetPosition((i + 1) % 16, out next);
		car.transform.position = at;
		car.transform.rotation = Quaternion.LookRotation(next - at);
		T(car).curIdx = (i + 1) % 16;
	}

	// Steps until the road block hides; the car then goes below 85% of its speed just before.
	static void BlockSlows(GameObject car) {
		GameObject block = ((BoxColliderTrigger)UnityEngine.Object.FindObjectOfType(typeof(BoxColliderTrigger))).gameObject;
		float v = 0;
		while (block.activeSelf && Time.time < 40) {
			v = car.rigidbody.velocity.magnitude;
			Fresh.Do("wait 0.02");
		}
		Assert.True(car.rigidbody.velocity.magnitude < 0.85f * v);
	}

	static UIShowPropAttack Message() {
		return (UIShowPropAttack)UnityEngine.Object.FindObjectOfType(typeof(UIShowPropAttack));
	}

	static void Put(GameObject car, GameObject by, float ahead) {
		car.transform.position = by.transform.position + by.transform.forward * ahead;
		car.transform.rotation = by.transform.rotation;
		T(car).curIdx = T(by).curIdx;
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
		Fresh.Do("wait 4");
		Assert.Equal(0, ai.throttleInput + ai.steerInput);
		Assert.Equal(0, Ai(0).rigidbody.velocity.magnitude, 1);
		// Charm from behind reaches the live cars ahead; the finished one holds no rank.
		Fire(PropType.Charm);
		Assert.True(Message().fromYou.enabled);
	}

	[Fact]
	public void ABlockedOrWrongWayCarIsPutBackOnThePath() {
		Race();
		Go();
		Drivetrain drive = Me.GetComponent<Drivetrain>();
		drive.maxSpeed = 0;
		while (!T(Me).isDead && Time.time < 20)
			Fresh.Do("wait 0.02");
		Assert.True(Time.time > 11);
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
		// The seeker follows the track to the leader and blows it up: driver hidden, back on the path later.
		OnPath(Me, 0);
		OnPath(Ai(0), 1);
		OnPath(Ai(1), 15);
		OnPath(Ai(2), 15);
		Assert.Same(Ai(0), CarsManager.Instance.GetFirstCar());
		Fire(PropType.SeekerMissile);
		Fresh.Do("wait 0.5");
		Assert.True(T(Ai(0)).isDead);
		Assert.False(T(Ai(0)).character.activeSelf);
		Assert.False(Ai(0).GetComponent<AIPlayer>().enabled);
		Fresh.Do("wait 2");
		Assert.False(T(Ai(0)).isDead);
		Assert.True(T(Ai(0)).character.activeSelf);
		Assert.True(Ai(0).GetComponent<AIPlayer>().enabled);

		// The simple missile hits the car straight ahead.
		Put(Ai(0), Me, 8);
		Fire(PropType.SimpleMissile);
		Fresh.Do("wait 0.3");
		Assert.True(T(Ai(0)).isDead);

		// UFO: the car just ahead turns stealthy and slows for 5 s.
		OnPath(Me, 4);
		OnPath(Ai(1), 2);
		OnPath(Ai(2), 5);
		Fire(PropType.UFO);
		Assert.True(P(Ai(2)).isOnUFO);
		Assert.Equal(Stealth, Layer(Ai(2)));
		Fresh.Do("wait 1");
		Assert.True(Ai(2).GetComponent<CarDynamics>().speed < 0.35f * Ai(2).GetComponent<Drivetrain>().maxSpeed);
		Fresh.Do("wait 4.1");
		Assert.False(P(Ai(2)).isOnUFO);
		Assert.Equal(CarLayer, Layer(Ai(2)));

		// Lightning: every car within 20 m.
		OnPath(Me, 9);
		Put(Ai(1), Me, 10);
		Put(Ai(0), Me, -30);
		Fire(PropType.Lightning);
		Assert.Equal(Stealth, Layer(Ai(1)));
		Assert.Equal(CarLayer, Layer(Ai(0)));

		// Ink from the player: the cars ahead lose their steering.
		Fire(PropType.ink);
		Fresh.Do("wait 0.5");
		Assert.Equal(0, Ai(1).GetComponent<CarController>().steering);
		Assert.NotEqual(0, Ai(0).GetComponent<CarController>().steering);

		// From a car behind: charm mirrors the player's steering, ink covers the screen, 5 s each.
		OnPath(Me, 8);
		OnPath(Ai(2), 6);
		Fresh.Do("tilt -0.3", "wait 0.1");
		AiUses(Ai(2), PropType.Charm);
		AiUses(Ai(2), PropType.ink);
		Fresh.Do("wait 0.1");
		Assert.Equal(0.3f, Me.GetComponent<CarController>().steering, 3);
		Assert.True(Fresh.Shown("Ink(Clone)"));
		Fresh.Do("wait 5");
		Assert.Equal(-0.3f, Me.GetComponent<CarController>().steering, 3);
		Assert.False(Fresh.Shown("Ink(Clone)"));
	}

	[Fact]
	public void ShieldsBalloonsAndTrapsTakeOneHit() {
		Race();
		Go();
		Fresh.Do("wait 0.5");
		Fire(PropType.Shield);
		Put(Ai(0), Me, -8);
		AiUses(Ai(0), PropType.SimpleMissile);
		Fresh.Do("wait 0.3");
		Assert.False(T(Me).isDead);
		Assert.False(P(Me).isShield);
		Assert.True(Message().toYou.enabled);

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
		Ai(1).transform.position = mine.transform.position;
		Fresh.Do("wait 0.1");
		Assert.True(T(Ai(1)).isDead);

		Fire(PropType.banana);
		Banana banana = (Banana)UnityEngine.Object.FindObjectOfType(typeof(Banana));
		Ai(2).transform.position = banana.transform.position;
		Fresh.Do("wait 0.1");
		Assert.True(Ai(2).GetComponent<Axles>().allWheels.All(w => w.banana));
		Fresh.Do("wait 3");
		Assert.DoesNotContain(Ai(2).GetComponent<Axles>().allWheels, w => w.banana);

		// A road block dropped 2 m behind a car ahead slows the player once,
		Put(Ai(0), Me, 10);
		AiUses(Ai(0), PropType.roadBlock);
		BlockSlows(Me);
		// and an AI car that hits one dropped ahead of it loses speed too.
		Put(Me, Ai(1), 10);
		Fire(PropType.roadBlock);
		BlockSlows(Ai(1));

		// The robber swaps the held prop for a random one.
		P(Me).OnGetProp(PropType.robber, 1);
		Fresh.Do("click Prop");
		Assert.Equal(PropType.SpeedUpItem, P(Me).currentProp);
	}
}
