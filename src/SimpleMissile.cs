/*
 * A missile that flies straight while following the ground: each physics step it zeroes its
 * rigidbody velocity, tilts to the ground slope when the rayCast regulator allows, and moves
 * forward by speed. It explodes and destroys itself on hitting anything but its owner, passing the
 * hit to any PropsController it struck, or once lifeTime seconds pass.
 */
using UnityEngine;

public class SimpleMissile : MonoBehaviour {
	public GameObject owner;
	public GameObject explosionPrefab;
	protected Transform myTransform;
	protected Rigidbody body;
	public ParticleEmitter smoke;
	public LayerMask mask;
	public float rayCastFrequency = 30;
	public float smokeFrequency = 30;
	public float speed = 50f;
	public    float lifeTime  = 3f;
	public bool enableRayCast = true;
	protected RaycastHit hit1;
	protected RaycastHit hit2;
	Regulator rayCastTimer;
	Regulator smokeTimer;
	float spawnTime;
	float oneOverScaleZ;
	public PropType propType;
    public virtual void Start()
    {
		myTransform 	= transform;				
		if(QualityManager.CurrentQuality == Quality.Low)
		{
			TrailRenderer render	= GetComponent<TrailRenderer>();
			render.enabled = false;
		}	
		spawnTime		= Time.time;
		body			= rigidbody;
		oneOverScaleZ	= 1 / myTransform.localScale.z;
		rayCastTimer	= new Regulator(rayCastFrequency);
		propType		= PropType.SimpleMissile;
	}
	
    void Update()
    {
        
        if (Time.time > spawnTime + lifeTime)
        {
            LifeEnd();
            return;
        }			
	}

    void FixedUpdate()
    {
        rigidbody.velocity = Vector3.zero;       // gameobject don't fixed rotation when hit wall or else
		if(enableRayCast && rayCastTimer.isReady())
		{
            RayCast();
		}
		Move();
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject != owner)
        {
            PropsController props = collision.gameObject.GetComponent<PropsController>();
            if (props)
            {
                // The hit is credited to owner, so OnPropAttack can pick the under-attack or
                // boomerang message.
                props.OnPropAttack(propType, owner);
            }

            LifeEnd();
        }
    }
	
	protected virtual void Move()
	{
		// At speed 50 and a 0.02 step it moves 1 unit per step along its own forward direction.
		myTransform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
	
	protected virtual void RayCast()
	{
		// Two 10-unit rays straight down, from the missile and from 0.1 ahead of it along its
		// length; the line between the hits sets its heading, so it climbs and dips with the
		// ground. If either ray misses, the heading is kept.
		bool b1 = Physics.Raycast(myTransform.position , myTransform.TransformDirection(Vector3.down) , out hit1 , 10  , mask);
		bool b2 = Physics.Raycast(myTransform.TransformPoint(new Vector3(0, 0, 0.1f)) , myTransform.TransformDirection(Vector3.down) , out hit2 , 10  , mask);
		if(!b1 || !b2) return;
		Vector3 d = hit2.point - hit1.point;	
		myTransform.rotation = Quaternion.LookRotation(d);
	}
	
	void LifeEnd()
	{
		Instantiate(explosionPrefab ,myTransform.position , myTransform.rotation);
		Destroy(gameObject);
	}
	
	void EmitSmoke()
	{
		if(smoke == null) return;
		smoke.Emit(myTransform.TransformPoint(new Vector3(Random.Range(-1f, 1f) * oneOverScaleZ, 0, 0)) ,
                   body.velocity * 0.05f ,
				   Random.Range(smoke.minSize, smoke.maxSize),
				   Random.Range(smoke.minEnergy, smoke.maxEnergy) , 
				   Color.white);
		
	}

}
