/*
 * Holds one car's power-up item and both sides of its use: firing or placing an item, and
 * suffering one fired by another car. A held item is a type and a count, filled by OnGetProp and
 * spent by UseCurrentProp, which hands the type to UseProp. Attacks travel through PropsAttack,
 * which picks victims via CarsManager and calls their OnPropAttack. Each timed effect keeps a bool
 * and a spawned object, starts through an On or Show method that only restarts the timer if
 * already active, and ends through a method run by Invoke under its string name, so renaming an
 * End method breaks its timer.
 */
using UnityEngine;

public class PropsController : MonoBehaviour {
	
	
	/// <summary>
	/// PropType.NULL means nothing is held; UseCurrentProp resets to it when the count reaches
	/// zero.
	/// </summary>
	public PropType currentProp;
	public int numberOfProp;
	
	protected CarDynamics carDynamics;
	protected Drivetrain drivertrain;
	protected CarTools carTools;
	protected Rigidbody body;
	protected Transform myTransform;
	/// <summary>
	/// Cached in Start from the car controller; OnGetProp, PropChangeInput, GetTarget, OnInk and
	/// InkEnd read this copy, while other methods ask the controller each time.
	/// </summary>
	private bool isUserControl;
	private ParticleSystem star;
	/// <summary>
	/// Like the other effect flags here except isBalloon, this is checked and cleared by its End
	/// method, so a repeated End call does nothing.
	/// </summary>
	protected bool isSpeedUp;

	public bool invincible;
	private GameObject invincibleObj;
	
	protected bool showNinjutsu;
	private GameObject ninjutsuObj;

	public bool isShield;
	private GameObject shieldObj;

	public bool isOnUFO;
	private GameObject UFOObj;
	private GameObject faintYellowObj;

	private bool isLightning;
	private GameObject lightningObj;
	
	private bool isCharm;
	private GameObject charmObj;
	
	private bool isInked;
	
	private bool isBalloon;
	/// <summary>
	/// Spawn offsets in the car's local space, converted with TransformPoint: z is ahead of the
	/// car, y is up.
	/// </summary>
	public Vector3 missilePos = new Vector3(0, 0.9f, 2);
	public Vector3 seekerMisslePos = new Vector3(0, 1.5f, 0.7f);

	/// <summary>
	/// Only caches sibling components; Start reads carDynamics.carController, so it needs these set
	/// first.
	/// </summary>
	public virtual void Awake()
    {
		carTools		= GetComponent<CarTools>();
		carDynamics		= GetComponent<CarDynamics>();
		body			= GetComponent<Rigidbody>();
		drivertrain		= GetComponent<Drivetrain>();
		myTransform		= transform;
	}
	
	public virtual void Start () {
		isUserControl = carDynamics.carController.isUserControl;		
		// With the debug switch on, the player's car starts with one Ninjutsu, and UseCurrentProp
		// then cycles it through the item types.
		if (MyDebug.HaveAllProp && carDynamics.carController.isUserControl)
        {
			OnGetProp(PropType.Ninjutsu, 1);
		}
	}
	
	/// <summary>
	/// An item can be used only with a type set, a positive count and a living car.
	/// </summary>
	bool CanUseProp()
    {
		return currentProp != PropType.NULL
			&& numberOfProp > 0
			&& !carTools.isDead;
	}

    protected void OnPropButtonClick(GameObject go)
    {
        MyDebug.Log("[Event] OnPropButtonClick");
        UseCurrentProp();		
    }

    /// <summary>
    /// Ignores presses before the race starts or while the car is dead; fires the selected
    /// character's own item through UseProp without touching currentProp or numberOfProp.
    /// </summary>
    protected void OnSkillButtonClick(GameObject go)
    {
        if (!GameManager.Instance.startRacing) return;
        MyDebug.Log("[Event] OnSkillButtonClick");
        if (carTools.isDead) return;
        UseProp(Singleton<GameData>.Instance.GetCharacterProp(PlayerData.character));        
     }

    /// <summary>
    /// Dispatches an item type to the method that starts it; a type with no case, such as NULL,
    /// does nothing. Only the two missile cases and lightning play a sound here, and only for the
    /// player's car.
    /// </summary>
    public void UseProp(PropType type)
    {
        MyDebug.Log("Use Props: " + type);
        switch(type)
        {
            case PropType.SpeedUpItem:
                OnSpeedUp();
                break;
            // A boost plus the invincible aura, both timed by speedUpTime.
            case PropType.InvincibleSpeedUp:
                OnSpeedUp();
                ShowInvincible();
                break;
            case PropType.Shield:
                OnShield();
                break;
            case PropType.SimpleMissile:
                FireSimpleMissile();
                if (carDynamics.carController.isUserControl)
                {
                   AudioManager.Instance.PlayPropSfx(PropType.SimpleMissile);
                }
                break;
            case PropType.SeekerMissile:
                FireSeekerMissile();
                if (carDynamics.carController.isUserControl)
                {
                    AudioManager.Instance.PlayPropSfx(PropType.SimpleMissile);
                }
                break;
            case PropType.Mine:
                SetMine();
                break;
            case PropType.UFO:
                FireUFO();
                break;
            case PropType.Lightning:
                LightningStroke();
                ShowElectricity();
                if (carDynamics.carController.isUserControl)
                {
                    AudioManager.Instance.PlayPropSfx(PropType.Lightning);
                }
                break;
            case PropType.Charm:
                Charm();
                break;
            case PropType.Ninjutsu:
                ShowNinjutsu();
                break;
            case PropType.ink:
                UseInk();
                break;
            case PropType.balloon:
                UseBalloon();
                break;
            case PropType.robber:
                UseRobber();
                break;
            
            case PropType.roadBlock:
                UseRoadBlock();
                break;
             case PropType.banana:
                UseBanana();
                break;
        }
    }
 
	public void UseCurrentProp()
    {
        if (!CanUseProp()) return;

		// Debug cycling: the type steps to the next enum value, or wraps to Mine after
		// InvincibleSpeedUp, and the count is raised by one so the decrement below leaves it
		// unchanged.
		if (carDynamics.carController.isUserControl && MyDebug.HaveAllProp)
        {
			if(currentProp != PropType.InvincibleSpeedUp)
				currentProp = (PropType)((int)currentProp + 1);
			else
				currentProp = PropType.Mine;
			numberOfProp++;
		}
        
		// The count drops before UseProp and the type clears after it, so with a count of 1 the
		// item still fires and then becomes NULL.
		numberOfProp--;
		UseProp(currentProp);
        if (numberOfProp == 0)
        {
            currentProp = PropType.NULL;
        }
	}
	
	// 获得道具
	public void OnGetProp(PropType type, int num = 1)
    {
		// A new item is taken only when nothing is held. Holding the same type, a larger count
		// replaces a smaller one: holding 2 Mines, picking up 3 gives 3, picking up 1 keeps 2. Any
		// other type is dropped.
		if( currentProp == PropType.NULL)
        {
			currentProp = type;
			numberOfProp = num;
			// The pickup star shows only for the player's car and not on low quality.
			if(QualityManager.CurrentQuality != Quality.Low && isUserControl)
			{
				ShowStar();
			}
		}else if(currentProp == type && num > numberOfProp)
        {
			numberOfProp = num;
		}
	}
	
	/// <summary>
	/// Runs each End method only for effects still active, then CancelInvoke with no name stops
	/// every pending Invoke on this component, so no end timer set before death fires later.
	/// </summary>
	public void OnDead()
    {
		if(isOnUFO) UFOEnd();
		if(isLightning) LightningEnd();
		if(isCharm) CharmEnd();
		if(isInked) InkEnd();
		if(isSpeedUp) OnSpeedUpEnd();
		if(showNinjutsu) OnNinjutsuEnd();
		if(isShield) OnShieldEnd();
		if(invincible) OnInvincibleEnd();
		if (isBalloon) BalloonEnd();

		CancelInvoke();
	}

	void ShowStar()
    {
		// The first call fetches the star and parents it 0.8 above the center of mass; later calls
		// only replay it if it has stopped.
		if(star == null)
        {
			GameObject go	= PropsSystem.Instance.GetStar();
			star			= go.GetComponent<ParticleSystem>();	

			go.transform.parent = myTransform;
			Vector3 pos = carDynamics.centerOfMass.transform.position;
			pos.y += 0.8f;
			go.transform.position = pos;
		}else if(!star.isPlaying)
        {
			star.Play();
		}
	}
	
	/// <summary>
	/// Applies an item hit from user, which may be this car itself. Dead or finished cars, and cars
	/// under invincible or ninjutsu, take nothing and show no message.
	/// </summary>
	public void OnPropAttack(PropType type, GameObject user)
    {
		if (carTools.isDead || carTools.finished) return;
		
		if(invincible || showNinjutsu) return;
			
		// The player's car sees a boomerang note for its own item, else an under-attack note. When
		// the player hits an AI car, only the listed types get a message here; PropsAttack shows
		// its own message for Front, FrontALL and AroundCars attacks fired by the player.
		if(carDynamics.carController.isUserControl)
        {
			if(user == gameObject)
            {
				GameManager.Instance.BoomrangMessage(type);
			}else
            {	
				GameManager.Instance.ShowUnderAttackMessage(user, type);
			}
		}		
		else if (user.GetComponent<CarController>().isUserControl)
		{
			if (type == PropType.Mine 
		    	|| type == PropType.SimpleMissile
				|| type == PropType.SeekerMissile
		    	|| type == PropType.InvincibleSpeedUp
				|| type == PropType.banana)
			{
				GameManager.Instance.ShowUserAttackMessage(type, new GameObject[]{ gameObject });	
			}	
		}
		
		// A shield, then a balloon, absorbs the hit and is removed; only InvincibleSpeedUp breaks
		// through and still applies below. With both up, a normal hit removes just the shield.
		if (isShield)
		{
            // Cancelling the pending end first keeps it from later ending a shield raised after
            // this one, since OnShield only cancels when a shield is already up.
            CancelInvoke("OnShieldEnd");
			OnShieldEnd();
			if(type != PropType.InvincibleSpeedUp)return;
		}
		
		if (isBalloon)
		{
			BalloonEnd();
			if(type != PropType.InvincibleSpeedUp)return;
		}

		// Mine, both missiles and InvincibleSpeedUp blow the car up; UFO, Charm, Lightning and ink
		// start timed effects on this car; banana is handed to CarTools. Other types do nothing.
		switch(type)
		{
			case PropType.Mine:
				carTools.BlewUp();
				if (carDynamics.carController.isUserControl)
				{
					AudioManager.Instance.PlayBloom();
				}
				break;
			case PropType.SimpleMissile:
				carTools.BlewUp();
				if (carDynamics.carController.isUserControl)
				{
					AudioManager.Instance.PlayBloom();
				}
				break;
			case PropType.SeekerMissile:
				carTools.BlewUp();
				if (carDynamics.carController.isUserControl)
				{
					AudioManager.Instance.PlayBloom();
				}
				break;
			case PropType.UFO:
				OnUFO();
				if (carDynamics.carController.isUserControl)
				{
					AudioManager.Instance.PlayPropSfx(PropType.UFO);
				}
				break;
			case PropType.Charm:
				OnCharm();
				if (carDynamics.carController.isUserControl)
				{
					AudioManager.Instance.PlayPropSfx(PropType.Charm);
				}
				break;
			case PropType.Lightning:
				OnLightning();
				if (carDynamics.carController.isUserControl)
				{
					AudioManager.Instance.PlayPropSfx(PropType.Lightning);
				}
				break;
			case PropType.ink:
				OnInk();
				if (carDynamics.carController.isUserControl)
				{
					AudioManager.Instance.PlayPropSfx(PropType.ink);
				}
				break;
		 	case PropType.InvincibleSpeedUp:
				carTools.BlewUp();
				if (carDynamics.carController.isUserControl)
				{
					AudioManager.Instance.PlayBloom();
				}
				break;
			 case PropType.banana:
				carTools.OnBanana();
				break;
		}
	}

	
	// 无法操作车
	public void PropChangeInput( ref float steering, ref float brake, ref float throttle )
    {
		// While struck by lightning or under the UFO, each call above 30% of drivetrain.maxSpeed
		// multiplies velocity by 0.95, so repeated calls shed speed geometrically: ten calls take
		// 100 to about 60, stopping once below the threshold.
		if(isLightning || isOnUFO)
        {
			float speed = carDynamics.speed;
			if (speed > drivertrain.maxSpeed * 0.3f) {
				myTransform.rigidbody.velocity *= 0.95f;
			}
		}
		
		// Ink zeroes steering only for AI cars; the player's car gets the screen overlay from
		// OnInk instead.
		if(isInked && !isUserControl)
		{
			steering = 0;
		}
		
		// Charm mirrors steering; it runs after the ink step, so an inked and charmed AI car still
		// steers 0.
		if(isCharm) steering = -steering;
		
	}
	
	public void DiscardProp()
    {
		currentProp = PropType.NULL;
		numberOfProp = 0;
	}
	
	/// <summary>
	/// The player's car targets the first AI car, an AI car targets the player's car. Nothing calls
	/// it.
	/// </summary>
	Transform GetTarget()
    {
		if(isUserControl)
			return EntityManager.Instance.GetGameObjectById(EntityManager.InitAICarID).transform;
		else
			return EntityManager.Instance.GetGameObjectById(EntityManager.UserCarID).transform;
	}
	
	/// <summary>
	/// Returns null when no first car exists or this car is first, so a seeker missile fired from
	/// the lead gets no target.
	/// </summary>
	public Transform GetFirstCar()
    {
		GameObject firstCar = CarsManager.Instance.GetFirstCar();
		if (!firstCar) return null;
        if (firstCar.transform == transform) return null;
		
		return firstCar.transform;
	}

    public Transform GetFrontCar()
    {
        GameObject frontCar = CarsManager.Instance.GetFrontCar(gameObject);
        if (frontCar)
            return frontCar.transform;

        return null;
    }
	
	public GameObject[] GetFrontAllCars()
    {
		return CarsManager.Instance.GetFrontAllCars(gameObject);
	}
	
	/// <summary>
	/// Sends an item hit, naming this car as user, to the cars picked by attackType; when the
	/// player's car fires, a hit message lists the victims in every mode but Player.
	/// </summary>
	public void PropsAttack(PropAttackType attackType, PropType propType)
    {
		switch(attackType)
        {
		case PropAttackType.Front:
			PropsController frontProps	= GetFrontCar().SafeGetComponent<PropsController>();
			// A missing PropsController skips both the hit and the message.
			if(frontProps)
            {
				frontProps.OnPropAttack(propType, gameObject);
				if(carDynamics.carController.isUserControl)
					GameManager.Instance.ShowUserAttackMessage(propType, new GameObject[]{ frontProps.gameObject });
			}
			break;
		case PropAttackType.FrontALL:
			GameObject[] cars = GetFrontAllCars();
            // A null list returns before any message; cars without PropsController are skipped but
            // still listed in the message.
            if (cars == null) return;
			for(int i = 0;i < cars.Length;i++)
            {
                PropsController props = cars[i].SafeGetComponent<PropsController>();
                if (props)
                    props.OnPropAttack(propType, gameObject);
			}
			if(carDynamics.carController.isUserControl)
                GameManager.Instance.ShowUserAttackMessage(propType, cars);
			break;
		case PropAttackType.Player:
			// Targets the player's car; if the player's car fires this, it hits itself and
			// OnPropAttack shows the boomerang message.
			GameObject player	= CarsManager.Instance.GetUserCar();
			PropsController playerProps	= player.SafeGetComponent<PropsController>();
			playerProps.OnPropAttack(propType, gameObject);
			break;
		case PropAttackType.AroundCars :
			// 400 is the squared distance (a radius of 20), as GetAroundCars compares sqrMagnitude.
			GameObject[] arounds = CarsManager.Instance.GetAroundCars(gameObject , 400);
			if( arounds == null) return;
			for(int i = 0 ; i < arounds.Length ; i ++)
            {
				PropsController props = arounds[i].SafeGetComponent<PropsController>();
				props.OnPropAttack(propType, gameObject);
			}
			if(carDynamics.carController.isUserControl)
                GameManager.Instance.ShowUserAttackMessage(propType, arounds);
			break;
		}
	}
	
	// 加速 道具
	protected virtual void OnSpeedUp()
    {
		// Reusing the boost while active only restarts its timer; the controller's boost starts
		// once.
		if (isSpeedUp)
		{
            CancelInvoke("OnSpeedUpEnd");
		}
		else
        {
			isSpeedUp = true;
			carDynamics.carController.OnSpeedUp();
		}

        Invoke("OnSpeedUpEnd", PropsSystem.Instance.speedUpTime);
	}
	
	protected virtual void OnSpeedUpEnd()
    {
		if (!isSpeedUp) return;
			
		isSpeedUp = false;
		carDynamics.carController.OnSpeedUpEnd();
	}
	
	protected virtual void ShowInvincible()
    {			
		if (invincible)
		{
            CancelInvoke("OnInvincibleEnd");
		}
		else
        {
			// The aura sits 1.2 above the car and is parented so it follows.
			invincibleObj	= PropsSystem.Instance.GetInvincible();
			Vector3 pos		= myTransform.position;
			pos.y			+= 1.2f;
			invincibleObj.transform.position	= pos;
			invincibleObj.transform.parent		= myTransform;
			invincible		= true;
		}
        
        // Timed by speedUpTime, matching the boost that InvincibleSpeedUp starts with it.
        Invoke("OnInvincibleEnd", PropsSystem.Instance.speedUpTime);
	}
	
	public virtual void OnInvincibleEnd()
    {	
		if(!invincible) return;
		
		MyDebug.Log("Invincible End!");

		Destroy(invincibleObj);
		invincible = false;
	}

	
	
	
	/// <summary>
	/// Ninjutsu gives the immunity that OnPropAttack checks and makes the car transparent on the
	/// stealth layer for ninjutsuTime.
	/// </summary>
	protected virtual void ShowNinjutsu()
    {
		if (showNinjutsu)
		{
            CancelInvoke("OnNinjutsuEnd");
		}
		else
        {
			ninjutsuObj			= PropsSystem.Instance.GetNinjutsu();
			Vector3 pos			= myTransform.position;
			pos.y				+= 1.2f;
			ninjutsuObj.transform.position		= pos;
			ninjutsuObj.transform.parent		= myTransform;
			showNinjutsu		= true;
			Stealth();
		}
        
        Invoke("OnNinjutsuEnd", PropsSystem.Instance.ninjutsuTime);
	}
	
	protected virtual void OnNinjutsuEnd()
    {
		if (!showNinjutsu) return;
					
		Destroy(ninjutsuObj);
		showNinjutsu = false;
		EndStealth();
	}
	
	/// <summary>
	/// Stealth and EndStealth are shared by ninjutsu, UFO and lightning.
	/// </summary>
	void Stealth() {
		carTools.SetTransparent();
		carTools.SetLayer(CarTools.LAYER_STEALTH);
	}
	
	void EndStealth() {
		carTools.ResetMat();
		carTools.SetDefaultLayer();
	}
	
	/// <summary>
	/// The shield floats 0.3 above the car for shieldTime; OnPropAttack ends it early on the first
	/// hit.
	/// </summary>
	public virtual void OnShield()
    {
		if (isShield)
		{
			CancelInvoke("OnShieldEnd");
		}
		else
        {
			shieldObj		= PropsSystem.Instance.GetShield();
			Vector3 pos		= myTransform.position;
			pos.y			+= 0.3f;
			shieldObj.transform.position		= pos;
			shieldObj.transform.parent			= myTransform;
			isShield		= true;
		}

		Invoke("OnShieldEnd", PropsSystem.Instance.shieldTime);
	}
	
	public virtual void OnShieldEnd()
    {	
		if(!isShield)return;
		isShield = false;
		Destroy(shieldObj);
	}

 	
	/// <summary>
	/// Places the missile at missilePos relative to the car, facing the car's heading, and records
	/// this car as owner so the missile ignores collisions with it.
	/// </summary>
	public virtual void FireSimpleMissile()
    {
		GameObject missileObj			= PropsSystem.Instance.GetSimpleMissile();
		missileObj.transform.position	= myTransform.TransformPoint(missilePos);
		missileObj.transform.rotation	= myTransform.rotation;
		SimpleMissile missile			= missileObj.GetComponent<SimpleMissile>();
		missile.owner					= gameObject;
		missile.enabled					= true;
	}
		
	public virtual void OnSimpleMissileAttack()
    {
		if(isShield)
        {
			CancelInvoke("OnShieldEnd");
			OnShieldEnd();
			return;
		}

		if (invincible) return;
	}	
	
	/// <summary>
	/// Targets the race leader through GetFirstCar and starts waypoint following at the car's
	/// current index.
	/// </summary>
	public virtual void FireSeekerMissile()
    {
		GameObject missileObj			= PropsSystem.Instance.GetSeekerMissile();
		missileObj.transform.position	= myTransform.TransformPoint(seekerMisslePos);
		missileObj.transform.rotation	= myTransform.rotation;
		SeekerMissile missile			= missileObj.GetComponent<SeekerMissile>();
		missile.owner					= gameObject;
		missile.target					= GetFirstCar();
		missile.enabled					= true;
		missile.curIdx					= carTools.curIdx;
	}	
	
	// 放置地雷 道具
	public void SetMine()
    {
		Vector3 downPos;
		// The mine goes on the ground under the car; if CarTools finds no ground nothing is
		// placed, though UseCurrentProp has already spent the item.
		if(carTools.GetCurrentGroundPos(out downPos))
        {
			GameObject mineObj			= PropsSystem.Instance.GetMine();
			mineObj.transform.position	= downPos;
			Mine mine	= mineObj.GetComponent<Mine>();
			mine.owner					= gameObject;
			mine.enabled				= true;
	   }
    }
	
	/// <summary>
	/// Hits the car directly ahead through PropsAttack; that car's OnPropAttack then calls its
	/// OnUFO.
	/// </summary>
	public virtual void FireUFO()
    {
		PropsAttack(PropAttackType.Front, PropType.UFO);
	}
	
	/// <summary>
	/// The UFO hovers 2.5 above the car as a child, and a faint yellow marker sits at local x -0.7
	/// from the character's head; with no head the marker is destroyed at once. The car goes
	/// stealth, and PropChangeInput slows it while isOnUFO holds.
	/// </summary>
	public void OnUFO()
    {	
		if (isOnUFO)
		{
			CancelInvoke("UFOEnd");
		}
		else
        {
			UFOObj		= PropsSystem.Instance.GetUFO();	
			UFOObj.transform.parent				= myTransform;
			
			UFOObj.transform.localPosition		= new Vector3(0 ,2.5f, 0);
			faintYellowObj						= PropsSystem.Instance.GetFaintYellow();
			
			Transform faintYellowTran			= faintYellowObj.transform;
			Transform head						= carTools.GetPlayerHead();
            if (head == null)
            {
                MyDebug.Log("Cann't Find Character Head!");
                Destroy(faintYellowObj);
            }
            else
            {
                faintYellowTran.parent = head;
                faintYellowTran.localPosition = new Vector3(-0.7f, 0, 0);
            }
			
			Stealth();
			isOnUFO = true;
		}

        Invoke("UFOEnd", PropsSystem.Instance.UFOTime);
	}
	
	public virtual void UFOEnd()
    {
        if (!isOnUFO) return;
        isOnUFO = false;
        EndStealth();
        Destroy(UFOObj);
        Destroy(faintYellowObj);
    }
	
	/// <summary>
	/// Hits every car within radius 20; UseProp also shows the electric effect on this car.
	/// </summary>
	public virtual void LightningStroke()
    {
		PropsAttack(PropAttackType.AroundCars, PropType.Lightning);
	}
	
	/// <summary>
	/// A struck car gets the lightning object 2 above it, goes stealth, and is slowed by
	/// PropChangeInput for lightningTime.
	/// </summary>
	public void OnLightning()
    {	
		if (isLightning)
		{
            CancelInvoke("LightningEnd");
		}
		else
        {
			lightningObj		= PropsSystem.Instance.GetLightning();
            lightningObj.transform.parent = myTransform;
			Vector3 pos			= myTransform.position;
			pos.y				+= 2;
			lightningObj.transform.position	= pos;
			isLightning			= true;
			Stealth();
		}

        Invoke("LightningEnd", PropsSystem.Instance.lightningTime);
	}
	
	public virtual void LightningEnd()
    {
        if (!isLightning) return;
        isLightning = false;
		EndStealth();
		Destroy(lightningObj);
	}
	
	public virtual void ShowElectricity()
    {
		// The effect's rotation is composed with the car's and it is parented to the car; no field
		// keeps it, so no End method here removes it.
		GameObject electricityObj	= PropsSystem.Instance.GetElectricity();
		Vector3 pos					= myTransform.position;
		pos.y						+= 0.7f;
		electricityObj.transform.position		= pos;
		electricityObj.transform.rotation		= electricityObj.transform.rotation * myTransform.rotation;
		electricityObj.transform.parent		    = myTransform;
	}
	
	public void Charm()
    {
		// Hits all cars ahead.
		PropsAttack(PropAttackType.FrontALL , PropType.Charm);
	}
	
	/// <summary>
	/// A charmed car steers reversed in PropChangeInput for charmTime; its marker sits by the
	/// character's head, and with no head the marker is destroyed at once while the charm still
	/// applies.
	/// </summary>
	public void OnCharm()
    {	
		if (isCharm)
		{
			CancelInvoke("CharmEnd");
		}
		else
        {
			charmObj			        = PropsSystem.Instance.GetCharm();
			Transform charmTran	        = charmObj.transform;
			Transform head		        = carTools.GetPlayerHead();
			
            if (head == null)
            {
				Destroy(charmObj);
			}
            else
            {
				charmTran.parent		= head;
				charmTran.localPosition = new Vector3(-0.7f, 0, 0);
			}
			
			isCharm = true;
		}

        Invoke("CharmEnd", PropsSystem.Instance.charmTime);
	}
	
	public virtual void CharmEnd()
    {	
		if(!isCharm)return;
		isCharm = false;
		Destroy(charmObj);
	}
	
	public void UseInk()
    {
		// Hits all cars ahead.
		PropsAttack(PropAttackType.FrontALL , PropType.ink);
	}
	
	/// <summary>
	/// A second hit restarts the ink's time; its duration reuses charmTime.
	/// </summary>
	public void OnInk()
    {
		isInked		= true;
		
		if(isUserControl)
        {			
			// Shows the overlay through the game UI window, cast to GameUIWin.
			GameUIWin gameUIWin	= (GameUIWin)UIManager.Instance.GetWindow(WindowName.GameUI);
			gameUIWin.ShowInk();
		}

        CancelInvoke("InkEnd");
        Invoke("InkEnd", PropsSystem.Instance.charmTime);
	}
	
	public virtual void InkEnd()
    {
		if (!isInked) return;
		
		if (isUserControl)
        {
			GameUIWin gameUIWin	= (GameUIWin)UIManager.Instance.GetWindow(WindowName.GameUI);
			gameUIWin.HideInk();
		}
		isInked		= false;
	}
	
	/** 漂浮 */
	void UseBalloon()
	{
		// A second balloon while one is up is ignored. No timer is set; the balloon ends when
		// OnPropAttack pops it or OnDead runs.
		if(isBalloon) return;
		isBalloon = true;
		GameObject balloon = PropsSystem.Instance.GetBalloon();
		carTools.carSetUp.SetOnBalloon( balloon);
	}
	
	void BalloonEnd()
	{
		isBalloon = false;
		carTools.carSetUp.RemoveBalloon();
	}
	
	/* 强盗 */
	void UseRobber()
	{
		// Random.value above 0.3 gives roughly a 70% chance to replace the held item with one
		// random item from GameData.
		if(Random.value > 0.3f)
		{
			currentProp = Singleton<GameData>.Instance.GetProp();
			numberOfProp = 1;
		}
		
		int len = Singleton<GameData>.Instance.GetCarNums();
		// Random.Range with ints excludes the maximum, so any car index below len can be chosen.
		int rd = Random.Range(0, len);
		// If no car has that index the error is logged and no message shown; otherwise the chosen
		// car only appears in the player's attack message.
		GameObject target = CarsManager.Instance.GetCarByIdx(rd);
		if(target == null){
			Debug.LogError(rd);
			return;
		}
		
		if(carDynamics.carController.isUserControl)
            GameManager.Instance.ShowUserAttackMessage(PropType.robber, new GameObject[]{ target });
	}
	
	/****  路障 ****/
	void UseRoadBlock()
	{
		Vector3 backPos;
		// The block goes 2 units behind the car in its local space, set on the ground found there
		// and turned to the car's heading; with no ground nothing is placed.
		Vector3 blocakPos = myTransform.TransformPoint(new Vector3(0, 0, -2));
		if(carTools.GetGroundPos(blocakPos, out backPos))
		{
			GameObject blockObj = PropsSystem.Instance.GetRoadBlock();
			blockObj.transform.position = backPos;
			blockObj.transform.rotation = myTransform.rotation;
		}
	}

	/**** 香蕉 ****/
	void UseBanana()
	{
		Vector3 backPos;
		// The banana is dropped on the ground under the car with this car as owner.
		if(carTools.GetCurrentGroundPos(out backPos))
		{
			GameObject bananaObj			= PropsSystem.Instance.GetBanana();
			bananaObj.transform.position	= backPos;
			Banana banana					= bananaObj.GetComponent<Banana>();
			banana.owner					= gameObject;
			banana.enabled					= true;
		}		
	}
}
