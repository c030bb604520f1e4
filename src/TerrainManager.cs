using UnityEngine;

public class TerrainManager : MonoBehaviour {
	public static TerrainManager Instance {
		get;
		private set;
	}

	void Awake () {
		if (Instance == null) {
			Instance = this;
		} else {
			Debug.LogError ("Too many TerrainManager!");
		}
	}

	Transform terrainTransform;
	Texture2D controlTexture;

	bool[] terrainShowPath = {
		true, true, true, false, false
	};

	public TerrainType[] colorTerrain = {
		TerrainType.LightSand,
		TerrainType.GreySand,
		TerrainType.Grass,
		TerrainType.Rock
	};

	void Start()
	{
		// The assignment in the condition also stores the transform; FindGameObjectWithTag returns
		// null when no tag matches, so the error branch is reached only through an exception.
		if (terrainTransform = GameObject.FindGameObjectWithTag ("Terrain").transform) {
			controlTexture = (Texture2D)terrainTransform.renderer.material.GetTexture ("_Control");
		} else {
			Debug.LogError("Cann't find terrain gameobject");
		}
	}

	public bool IsTerrain(Transform t)
	{
		return t == terrainTransform;
	}

	/// <summary>
	/// Returns the layer whose control-map channel is strongest at uv; ties go to the earlier
	/// channel, e.g. r=0.4, g=0.4 gives LightSand.
	/// </summary>
	public TerrainType GetTerrainType(Vector2 uv)
	{
		Color c = controlTexture.GetPixelBilinear (uv.x, uv.y);
		int maxComponent = GetMaxComponent (c);
		return colorTerrain [maxComponent];
	}

	/// <summary>
	/// Reused buffer to avoid allocating per lookup.
	/// </summary>
	float[] m = new float[4];
	int GetMaxComponent(Color c)
	{
		m [0] = c.r;
		m [1] = c.g;
		m [2] = c.b;
		m [3] = c.a;
		
		int maxC = 0;
		float max = m [0];
		for (int i = 1; i < m.Length; i++) {
						if (m [i] > max) {
								max = m [i];
								maxC = i;
						}
				}
		return maxC;
	}

	/// <summary>
	/// Indexed by enum value, so TerrainType must have at most five members in this order.
	/// </summary>
	public bool IsShowPath(TerrainType t)
	{
		return terrainShowPath [(int)t];
	}
}
