using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The track's parts in a race scene, and the seeker and the free-prop step of the tutorial.
public class TrackTests {
	static GameObject Me { get { return CarsManager.Instance.GetUserCar(); } }
	static CarTools T(GameObject car) { return car.GetComponent<CarTools>(); }
	static Vector3 Wp(int i) { Vector3 p; WayPointsMgr.Instance.GetPosition(i % 16, out p); return p; }

	// The level's race after its intro line, the start-prop picker skipped.
	static void Race(int level, bool line = false) {
		Fresh.Race(level, 2, ControlType.Touch);
		Fresh.Do("wait 1.6");
		if (line) Fresh.Do("click DialogContinue");
		Fresh.Do("wait 4", "click Continue");
	}

	// Puts a car at waypoint i (and a fraction f on), heading for the next one.
	static void OnPath(GameObject car, int i, float f = 0) {
		car.transform.position = Vector3.Lerp(Wp(i), Wp(i + 1), f);
		car.transform.rotation = Quaternion.LookRotation(Wp(i + 1) - Wp(i));
		T(car).curIdx = (i + 1) % 16;
	}

	// Drives the player's car along a line, 0.3 m a frame.
	static void Drive(Vector3 from, Vector3 to) {
		Me.transform.rotation = Quaternion.LookRotation(to - from);
		for (float d = 0; d < Vector3.Distance(from, to) && !T(Me).finished; d += 0.3f) {
			Me.transform.position = from + (to - from).normalized * d;
			Fresh.Do("wait 0.02");
		}
	}

	[Fact]
	public void ACarSteeredOffTheTrackIsPulledBackOntoThePath() {
		Race(2);
		OnPath(Me, 4, 0.5f);
		Me.transform.rotation *= Quaternion.Euler(0, 90, 0);
		while (!T(Me).isDead && Time.time < 30) Fresh.Do("wait 0.1");
		Assert.Equal("out of bounds!", ((GameMessageShow)UnityEngine.Object.FindObjectOfType(typeof(GameMessageShow))).gameInfoLabel.text);
		Vector3 dir, on;
		WayPointsMgr.Instance.GetCurrentPathDir(T(Me).curIdx, out dir);
		WayPointsMgr.Instance.GetNearestPointOnPath(T(Me).curIdx, Me.transform.position, out on);
		Assert.True(Vector3.Dot(dir, Me.transform.forward) > 0.99f && Vector3.Distance(on, Me.transform.position) < 1);
	}

	[Fact]
	public void AOneLapCoinLevelCanTakeEveryCoin() {
		Race(5, true);
		Vector3 at = Me.transform.position;
		for (int i = 0; i < 16; i++) { Drive(at, Wp(i)); at = Wp(i); }
		Assert.True(T(Me).finished);
		Assert.Equal(8, GameManager.Instance.GetRecord().First(r => r != null && r.isUser).ext);
	}

	[Fact]
	public void ASeekerFollowsTheTrackThenHomesOnTheLeaderAhead() {
		Race(2);
		GameObject leader = CarsManager.Instance.GetCarByIdx(0);
		OnPath(Me, 3);
		OnPath(leader, 4, 0.6f);
		foreach (int i in new[] { 1, 2 }) OnPath(CarsManager.Instance.GetCarByIdx(i), 2);
		Me.GetComponent<PropsController>().OnGetProp(PropType.SeekerMissile, 1);
		Fresh.Do("click Prop", "wait 1");
		Assert.True(T(leader).isDead);
	}

	// Steps until the object hides; the car's speed then is below the given share of the speed just before.
	static void HitSlows(GameObject thing, float share) {
		Vector3 at = thing.GetComponentInChildren<Collider>().transform.position;
		Me.transform.rotation = Quaternion.LookRotation(new Vector3(at.x, 0, at.z) - Me.transform.position);
		float v = 0;
		while (thing.activeSelf && Time.time < 60) {
			v = Me.rigidbody.velocity.magnitude;
			Fresh.Do("wait 0.02");
		}
		Assert.True(Me.rigidbody.velocity.magnitude < share * v);
	}

	[Fact]
	public void PortalShortcutAndBreakablesActOnThePlayersCar() {
		Race(2);
		Assert.False(Fresh.Shown("TutorialFinishZone"));
		Assert.False(Fresh.Shown("FinishFlag"));
		Portal portal = (Portal)UnityEngine.Object.FindObjectOfType(typeof(Portal));
		Me.transform.position = portal.transform.position;
		Fresh.Do("wait 0.04");
		Assert.True(Vector3.Distance(portal.destPos, Me.transform.position) < 2);
		Assert.True(Vector3.Dot(Wp(14) - Wp(13), Me.transform.forward) > 0.99f * Vector3.Distance(Wp(14), Wp(13)));

		// The shortcut moves the player on to waypoint 11, and the lap still counts at the line.
		T(Me).curIdx = 4;
		Drive(new Vector3(-35, 0, 0), new Vector3(-50, 0, 0));
		Assert.Equal(11, T(Me).curIdx);
		Vector3 at = Me.transform.position;
		for (int i = 11; i < 16; i++) { Drive(at, Wp(i)); at = Wp(i); }
		Assert.Equal(1, T(Me).round);

		foreach (string name in new[] { "GiftBox", "Tree" }) {
			GameObject thing = GameObject.Find(name);
			Me.transform.position = thing.transform.position - (thing.transform.position - Me.transform.position).normalized * 8;
			HitSlows(thing, name == "Tree" ? 0.75f : 0.95f);
			Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(DisableLater)), d => Vector3.Distance(((Component)d).transform.position, thing.transform.position) < 2);
		}
	}

	// The map is 80 x 60 at 2 m a unit, centred on the oval: each car's marker stands where the car is, the player's turned with it.
	[Fact]
	public void TheMapsMarkersFollowTheCarsAndThePlayersTurnsWithIt() {
		Race(2);
		Fresh.Do("wait 3");
		Transform[] marks = GameObject.Find("Map").transform.Cast<Transform>().ToArray();
		GameObject[] cars = CarsManager.Instance.carsGameObject.Where(c => c != null).ToArray();
		Assert.Equal(cars.Length, marks.Length);
		for (int i = 0; i < cars.Length; i++) {
			Vector3 p = cars[i].transform.position;
			Assert.True(Vector3.Distance(new Vector3(p.x / 2, p.z / 2, 0), marks[i].localPosition) < 1.5f);
		}
		Assert.Equal("MapPlayer(Clone)", marks[cars.Length - 1].name);
		Assert.Equal(180 - Me.transform.eulerAngles.y, marks[cars.Length - 1].localEulerAngles.z, 0);
	}
}
