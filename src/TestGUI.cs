using UnityEngine;

public class TestGUI : MonoBehaviour 
{
	/// <summary>
	/// Singleton object.
	/// </summary>
	public static TestGUI Instance {get;private set;}
	
	
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// The first instance becomes Instance; later ones only log and stay alive.
		if(Instance == null)
		{
			Instance = this;
		}
		else
		{
			Debug.LogError("Too many TestGUI!");
		}
	}
	
	
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public void Update()
	{
	}
}
