using UnityEngine;

// Builds each scene's root objects as the scene file would hold them.
public static class Scenes {
	// The oval track of every race scene: an ellipse round the origin on y = 0.
	public const float HalfX = 60, HalfZ = 40;
	public const int Points = 16;

	public static void Build(int index, string name) {
		if (index == 0)
			BuildUI();
		else if (name == "Loading")
			new GameObject("Loading").AddComponent<Loading>();
		else
			BuildRace();
	}

	static void BuildUI() {
		new GameObject("GameLoader").AddComponent<GameLoader>();
		new GameObject("BillManager").AddComponent<BillManager>();
		GameObject cam = new GameObject("Camera3D");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<UICameraController>();
		new GameObject("UI3dScene").AddComponent<UI3dScene>();

		// The 3D sale gift: a scene root, since RotationGift hides transform.root.
		GameObject gift = new GameObject("SaleGift");
		gift.AddComponent<Renderer>();
		gift.AddComponent<BoxCollider>();
		gift.AddComponent<RotationGift>();
		gift.AddComponent<SaleGiftClick>();
	}

	// Waypoint i of the loop, driven counter-clockwise; the last segment (14 -> 15) runs along +x.
	public static Vector3 Point(int i) {
		float a = (-56.25f + i * 360f / Points) * Mathf.Deg2Rad;
		return new Vector3(HalfX * Mathf.Cos(a), 0, HalfZ * Mathf.Sin(a));
	}

	static void BuildRace() {
		new GameObject("GameLoader").AddComponent<GameLoader>();
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("CarsManager").AddComponent<CarsManager>().carsNumber = 1;

		GameObject ground = new GameObject("Ground");
		ground.layer = LayerMask.NameToLayer("Terrain");
		BoxCollider box = ground.AddComponent<BoxCollider>();
		box.center = new Vector3(0, -0.5f, 0);
		box.size = new Vector3(2 * HalfX + 80, 1, 2 * HalfZ + 80);

		GameObject wps = new GameObject("WayPoints");
		WayPoint[] path = new WayPoint[Points];
		for (int i = 0; i < Points; i++) {
			path[i] = new WayPoint();
			path[i].pos = Child(wps, "WP" + i, Point(i)).transform;
		}
		wps.AddComponent<WayPointsMgr>().pathA = path;

		// Six start places in the segment from the last point to point 0, front first, staggered.
		Vector3 from = Point(Points - 1), to = Point(0);
		Quaternion facing = Quaternion.LookRotation(to - from);
		Vector3 right = facing * Vector3.right;
		GameObject starts = new GameObject("StartPos");
		Transform[] places = new Transform[6];
		for (int i = 0; i < places.Length; i++) {
			Vector3 p = Vector3.Lerp(from, to, 0.85f - 0.12f * i) + right * (i % 2 == 0 ? 2 : -2);
			places[i] = Child(starts, "Start" + i, p).transform;
			places[i].rotation = facing;
		}
		starts.AddComponent<StartPos>().pathA = places;

		// The finish line: late in the last segment (14 -> 15), so a car reaches it with curIdx 15.
		GameObject finish = new GameObject("FinishZone");
		finish.transform.position = Vector3.Lerp(Point(Points - 2), Point(Points - 1), 0.75f);
		BoxCollider line = finish.AddComponent<BoxCollider>();
		line.isTrigger = true;
		line.size = new Vector3(2, 10, 40);
		finish.AddComponent<FinishZone>();

		// Prop points: separate roots, inactive until PropPointsManager shows them.
		GameObject[] props = new GameObject[3];
		for (int k = 0; k < props.Length; k++) {
			int i = 3 + 4 * k;
			Vector3 mid = (Point(i - 1) + Point(i)) / 2 + Vector3.up;
			Vector3 across = Quaternion.LookRotation(Point(i) - Point(i - 1)) * Vector3.right * 3;
			props[k] = new GameObject("PropPoint" + k);
			props[k].SetActive(false);
			props[k].transform.position = mid;
			props[k].AddComponent<PropPoint>().propNum = 3;
			Child(props[k], "P1", mid + across);
			Child(props[k], "P2", mid - across);
		}
		new GameObject("PropPointsManager").AddComponent<PropPointsManager>().path1Points = props;

		// Level 0's own finish across the track (8 m), just before the line so it finishes the car first; both hide on other levels.
		Trigger(new GameObject("TutorialFinishZone"), Vector3.Lerp(Point(Points - 2), Point(Points - 1), 0.65f), new Vector3(2, 10, 8))
			.AddComponent<TutorialFinishZone>();
		Child(finish, "FinishFlag", finish.transform.position).AddComponent<FinishFlag>();

		// Bounds: trigger boxes round the outside of the oval, 25 m out.
		GameObject bounds = new GameObject("Bounds");
		for (int i = 0; i < 2 * Points; i++) {
			float a = (-56.25f + i * 180f / Points) * Mathf.Deg2Rad;
			Vector3 at = new Vector3((HalfX + 25) * Mathf.Cos(a), 0, (HalfZ + 25) * Mathf.Sin(a));
			Trigger(Child(bounds, "Bound" + i, at), at, new Vector3(14, 4, 14)).AddComponent<Bound>();
		}

		// Off the AI's line, 6 m outside the ends: a portal pad by segment 11 -> 12 that sends the car on to segment 13 -> 14.
		Portal portal = Trigger(new GameObject("Portal"), Beside(11, 6), new Vector3(3, 2, 3)).AddComponent<Portal>();
		portal.destPos = (Point(13) + Point(14)) / 2;
		portal.destEulerAngle = Quaternion.LookRotation(Point(14) - Point(13)).eulerAngles;
		// A shortcut across the infield: a strip near the west end that moves the player's car on to waypoint 11.
		Trigger(new GameObject("CutPath"), new Vector3(-45, 0, 0), new Vector3(2, 4, 30)).AddComponent<CutPath>().target = 11;
		// Breakables: a gift box by segment 1 -> 2, a tree (its trunk the trigger) by segment 3 -> 4.
		Trigger(new GameObject("GiftBox"), Beside(1, 6), new Vector3(1.5f, 2, 1.5f)).AddComponent<GiftColliderTrigger>();
		GameObject tree = new GameObject("Tree");
		tree.transform.position = Beside(3, 6);
		Trigger(Child(tree, "Trunk", tree.transform.position), tree.transform.position, new Vector3(1, 4, 1)).AddComponent<TreeColliderTrigger>();

		new GameObject("LoadGameObjects").AddComponent<LoadGameObjects>();

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = from + new Vector3(-8, 5, 0);
		cam.transform.rotation = facing;
		cam.AddComponent<Camera>();
		cam.AddComponent<CarCameras>();
		cam.AddComponent<FastBlur>();
		cam.AddComponent<_MotionBlur>().shader = new Shader();
	}

	// The middle of segment i -> i+1, moved sideways (to the outside when positive).
	static Vector3 Beside(int i, float outward) {
		return (Point(i) + Point(i + 1)) / 2 + Quaternion.LookRotation(Point(i + 1) - Point(i)) * Vector3.right * outward;
	}

	static GameObject Trigger(GameObject go, Vector3 position, Vector3 size) {
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return go;
	}

	static GameObject Child(GameObject parent, string name, Vector3 position) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}
}
