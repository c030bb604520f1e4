/*
 * Drives a car from an AIPlayer component rather than player input. Start loads the shared
 * waypoint array, finds or adds the AIPlayer, and registers the car with EntityManager under an id
 * from GetID. Death disables the AIPlayer and revival re-enables it unless carTools reports the
 * race finished. Telegrams go to both the base class and the AIPlayer.
 */
using UnityEngine;

public class AICarController : CarController 
{
    // inputs
    public float maxSpeed = 15f;   
	public int wideRayDistance = 20;
    public int longRayDistance = 20;
	public int sideRayDistance = 4;
	public float newInputSteer;
    public LayerMask raycastLayers;

    private Vector3[] wayPoints;

    AIPlayer player;

	bool raycasting;

	public override void Start()
	{
		base.Start();
		wayPoints = WayPointsMgr.Instance.wayPoints;
		player = gameObject.GetComponent<AIPlayer>();
		if (player == null) {
			player = gameObject.AddComponent<AIPlayer>();
		}
		
		id = EntityManager.Instance.GetID();
		EntityManager.Instance.Register(id, gameObject);
	}
	
	public override void OnDead()
	{
		base.OnDead();
		player.enabled = false;
	}
	
	public override void Relive()
	{
		base.Relive();
		if (!carTools.finished)
			player.enabled = true;
	}
	
	public override void OnMessage (Telegram gram)
	{
		base.OnMessage (gram);
		player.OnMessage(gram);
	}
	
	// inputs
    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
    {
    	// Only throttle, brake and steer come from the AIPlayer. Handbrake and clutch stay at
    	// zero, and targetGear repeats the drivetrain's current gear, so this input never asks for
    	// a gear change.
    	player.GetInput(out throttleInput, out brakeInput, out steerInput);
    	handbrakeInput = 0;
    	clutchInput = 0;
    	startEngineInput = false;
    	targetGear = drivetrain.gear;
    }

	private float GetSteer()
	{
		return 0;
	}
}
