/*
 * Moves the menu camera between four preset poses indexed by PositionType. The first SetCamera
 * call, or any call with changeImmediately, snaps straight to the pose. Later calls set a target
 * that Update approaches each frame by lerping position and slerping rotation.
 */
using UnityEngine;

public class UICameraController : MonoBehaviour {
	public enum PositionType
	{
		Play = 0,
		Main = 1,
		Level = 2,
		ShowCar = 3,
		NULL = 4
	}
	
	PositionType currentType = PositionType.NULL;
// Cache
	private Transform mTransform;
// Controling
	bool smoothMove = false;
	
// PRE-DEFINED VALUES
	Vector3[] posArray = new Vector3[]{
	
		new Vector3(42.8116f, 13.4914f, 147.0228f),
		new Vector3(55.655f,  11.825f,  107.722f),
		new Vector3(110f,     15.26f,   51.51f),
		new Vector3(123.785f, 11.69f,   27.786f),
	};
	Vector3[] eulerAngleArray = new Vector3[]{
		new Vector3(352.1476f, 67.8724f, 359.6149f),
		new Vector3(2.723f,    172.853f, 1.88f),
		new Vector3(12.454f,   75.527f,  359.009f),
		new Vector3(2f,        65.394f,  1.29f),
	};
	
	int targetIdx = 0;
// Speed with which the camera transform will be animated to change its position andmoving.
	public float smooth = 1.0f;

	
	void Awake()
	{
		mTransform = transform;
	}
	
	void Start () {
	}
	
	void Update () {
		if (smoothMove) {
			// Each frame closes a deltaTime*smooth share of the remaining gap, about 1/60 at 60
			// fps with smooth 1. The camera therefore eases in, and smoothMove stays true
			// afterwards.
			mTransform.position = Vector3.Lerp(mTransform.position, posArray[targetIdx], Time.deltaTime * smooth);
			mTransform.rotation = Quaternion.Slerp(mTransform.rotation, Quaternion.Euler(eulerAngleArray[targetIdx]), Time.deltaTime * smooth);
		}
	}
	
	public void SetCamera(PositionType t, bool changeImmediately = false)
	{
		int i = (int)t;
		if (currentType == PositionType.NULL || changeImmediately) {
			mTransform.position = posArray[i];
			mTransform.eulerAngles = eulerAngleArray[i];
			smoothMove = false;
			// currentType changes only on a snap, so after the first call every call without
			// changeImmediately takes the smooth path.
			currentType = t;
		} else {
			smoothMove = true;
			targetIdx = i;
		}
	}
}
