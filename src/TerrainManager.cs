/*
 * Maps a point on the tagged terrain to a surface type. It samples the terrain material's _Control
 * texture and picks the strongest channel, so red, green, blue and alpha line up with the first
 * four colorTerrain entries. A single instance registers itself in Awake.
 */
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
		// null when no tag matches, and reading its transform then throws before the else branch.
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
	/// For example, a sample of (0.2, 0.7, 0.1, 0) has green strongest, giving index 1 and
	/// GreySand. Ties keep the lower index, because only a strictly larger channel replaces the
	/// maximum.
	/// </summary>
	public TerrainType GetTerrainType(Vector2 uv)
	{
		Color c = controlTexture.GetPixelBilinear (uv.x, uv.y);
		int maxComponent = GetMaxComponent (c);
		return colorTerrain [maxComponent];
	}

	float[] channels = new float[4];
	int GetMaxComponent(Color c)
	{
		channels [0] = c.r;
		channels [1] = c.g;
		channels [2] = c.b;
		channels [3] = c.a;
		
		int maxIndex = 0;
		float max = channels [0];
		for (int i = 1; i < channels.Length; i++) {
						if (channels [i] > max) {
								max = channels [i];
								maxIndex = i;
						}
				}
		return maxIndex;
	}

	/// <summary>
	/// Indexes by the enum's underlying value, so it covers values 0 to 4 only.
	/// </summary>
	public bool IsShowPath(TerrainType t)
	{
		return terrainShowPath [(int)t];
	}
}
