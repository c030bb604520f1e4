/*
 * Places one instance of the Props/Coin prefab at each entry of pos, with the matching rotation
 * entry, under this object.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {
	
	public Vector3[] pos;		// records coin postion of levels
	public Quaternion[] rotation;

	private void Awake()
	{
		Object coin = Resources.Load("Props/Coin");
		MyDebug.Assert(coin);

		Transform coinParent = transform;
		// rotation needs at least as many entries as pos.
		for(int i = 0; i < pos.Length; ++i)
		{
			GameObject tmp = Instantiate(coin) as GameObject;
			Transform t = tmp.transform;
			t.parent = coinParent;
			t.position = pos[i];
			t.rotation = rotation[i];
		}
	}
}
