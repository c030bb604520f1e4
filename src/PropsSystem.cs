/*
 * Hands out new prop objects and materials, cloned from assets under the Resources folder
 * Props/<name>, using a cached field when it already holds the asset. Only the star asset is
 * cached, one frame after startup; every other field starts null, so those getters go through
 * LoadProp on each call. Awake registers the first instance as Instance and logs an error for any
 * later one without replacing it.
 */
using UnityEngine;
using System.Collections;

public class PropsSystem : MonoBehaviour {
	Object simpleMissilePrefab;
	Object seekerMissilePrefab;
	Object ufoPrefab;
	Object faintYellowPrefab;
	Object lightningPrefab;
	Object charmPrefab;
	Object invinciblePrefab;
	Object ninjutsuPrefab;
	Object ShieldPrefab;
	Object minePrefab;
    Object roadBlockPrefab;
	Object balloonPrefab;

	Object bodyInvisibleM;
	Object invisibleM;

	Object starPrefab;

	public float speedUpTime = 5;
	public float shieldTime = 10;
	public float ninjutsuTime = 5;
	public float UFOTime = 5;
	public float lightningTime = 5;
	public float charmTime = 5;

	public static PropsSystem Instance {
		get;
		private set;
	}

	void Awake () {
		if (Instance == null) {
			Instance = this;
		} else {
			Debug.LogError ("Too many PropsSystem!");
		}
	}

	/// <summary>
	/// Yielding once delays the star load to the next frame; a GetStar call before then still works
	/// by loading the star by name.
	/// </summary>
	IEnumerator Start()
	{
		yield return 1;
		starPrefab = LoadProp ("Star");
	}

	public GameObject GetStar()
	{
		return GetObject (starPrefab, "Star") as GameObject;
	}

	public GameObject GetSimpleMissile()
	{
		return GetObject (simpleMissilePrefab, "SimpleMissile") as GameObject;
	}

	public GameObject GetSeekerMissile()
	{
		return GetObject (seekerMissilePrefab, "SeekerMissile") as GameObject;
	}

	public GameObject GetUFO()
	{
		return GetObject (ufoPrefab, "UFO") as GameObject;
	}

	public GameObject GetFaintYellow()
	{
		return GetObject (faintYellowPrefab, "FaintYellow") as GameObject;
	}

	public GameObject GetLightning()
	{
		return GetObject (lightningPrefab, "Lightning") as GameObject;
	}

	public GameObject GetElectricity()
	{
		return GetObject (lightningPrefab, "Electricity") as GameObject;
	}

	public GameObject GetCharm()
	{
		return GetObject (charmPrefab, "Charm") as GameObject;
	}

    public GameObject GetInvincible()
    {
		return GetObject (invinciblePrefab, "Invincible") as GameObject;
    }

	public GameObject GetNinjutsu()
	{
		return GetObject (ninjutsuPrefab, "Ninjutsu") as GameObject;
	}

	public GameObject GetShield()
	{
		return GetObject (ShieldPrefab, "Shield") as GameObject;
	}

	public GameObject GetMine()
	{
		return GetObject (minePrefab, "Mine") as GameObject;
	}

	public Material GetBodyInvisibleM()
	{
		return GetObject (bodyInvisibleM, "body_invisible") as Material;
	}

	public GameObject GetBanana()
	{
		return GetObject (minePrefab, "banana") as GameObject;
	}

	public GameObject GetBalloon()
	{
		return GetObject (balloonPrefab, "balloon") as GameObject;
	}

	public Material GetInvisibleM()
	{
		return GetObject (invisibleM, "invisible") as Material;
	}

    public GameObject GetRoadBlock()
    {
        return GetObject(roadBlockPrefab, "RoadBlock") as GameObject;
    }

	/// <summary>
	/// Returns a fresh clone, or null after logging when neither the field nor Resources has the
	/// asset. The loaded asset goes into the parameter only, so the caller's field keeps its
	/// earlier value.
	/// </summary>
	Object GetObject(Object prefab, string name)
	{
		if (prefab == null) {
			prefab = LoadProp(name);
			if (prefab == null) {
				Debug.LogError("Load Prop '" + name + "' Error!");
				return null;
			}
		}
		
		return Object.Instantiate (prefab);
	}

	/// <summary>
	/// Paths are relative to a Resources folder, so "Mine" resolves to Props/Mine; Resources.Load
	/// returns null when nothing is found there.
	/// </summary>
	Object LoadProp(string name)
	{
		return Resources.Load (string.Format ("Props/{0}", name));
	}
}
