/*
 * Simulates a drivable car on a Unity Rigidbody with WheelColliders, turning four touch flags into
 * steering, throttle and brake. Update reads the flags, runs the automatic gearbox, clutch, turbo
 * and engine audio. FixedUpdate derives speed and engine RPM from the rear wheels, then applies
 * drive torque by drive type, brakes, rev limiter, nitrous and steering. Gear shifts and engine
 * starts run as coroutines that hold changingGear or engineStarting true while they wait, and the
 * wrapped _gasInput and _brakeInput read those flags along with cutGas and direction. TorqueCurve
 * must run in Start before FixedUpdate indexes gearSpeed and engineTorqueCurve by currentGear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarController : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so with several cars in a scene the last one to wake is the one held here.
	/// </summary>
	public static CarController instance;

	#region Settings

	[Header("* Car Controller")]
	public CarTypes _carType;
	float wheelRad;
	Rigidbody _rigidbody;
	[HideInInspector]
	public float gasInput, brakeInput, steerInput, clutchInput, handbrakeInput;
	[HideInInspector]
	public bool cutGas;
	[HideInInspector]
	public float idleInput;
	[HideInInspector]
	public bool inputLeft, inputRight, inputUp, inputDown;
	float beforeLength, currLength, velocitySprings;
	float rawEngineRPM, defMaxSpeed, orgSteerAngle;
	bool changingGear;

    /// <summary>
    /// Start converts this transform's world position into local space for the rigidbody's center
    /// of mass, so it must be assigned.
    /// </summary>
    public Transform COM;
    #endregion

    #region Wheels

    [Header("* Wheel Objects")]
	public List<Transform> wheelList = new List<Transform>();

	/// <summary>
	/// Paired by index with wheelList in Start; indices 0 and 1 steer, 2 and 3 supply the wheel
	/// speed for engine RPM and the clutch.
	/// </summary>
	[Header("* Wheel Colliders")]
	public List<WheelController> wheelControllerList = new List<WheelController>();

	#endregion

	#region Gear Configuration

	public float maxEngineRPM = 7000.0f;
	public float minEngineRPM = 1000.0f;
	public float engineRPM;
	/// <summary>
	/// Top speed in km/h of each gear, rebuilt by TorqueCurve.
	/// </summary>
	public float[] gearSpeed;
	public float speed;
	/// <summary>
	/// Per-gear torque multiplier, evaluated in ApplyMotorTorque at the signed wheel speed.
	/// </summary>
	public AnimationCurve[] engineTorqueCurve;
	public float engineTorque = 3000.0f;
	/// <summary>
	/// Zero-based; the UI shows it plus one.
	/// </summary>
	public int currentGear;
	public AudioClip carEngineIdle;
	public AudioSource _audioSource;
	
	#endregion

	#region Brake Configuration

	public float brakeForce = 2500.0f;
	/// <summary>
	/// Base torque that Braking scales by the brake pedal or handbrake.
	/// </summary>
	public float brake = 2500.0f;

	#endregion

	#region Engine Configuration

	/// <summary>
	/// In km/h; OverTorque cuts drive torque above it, and TorqueCurve spreads the gear speeds
	/// across it.
	/// </summary>
	public float maxspeed = 220.0f;
	/// <summary>
	/// steerAngle is recomputed each physics step from the value saved in Start toward
	/// highspeedsteerAngle; with 40 and 15, at 50 of 100 km/h it becomes 27.5 degrees.
	/// </summary>
	public float steerAngle = 40.0f, highspeedsteerAngle = 15.0f, highspeedsteerAngleAtspeed = 100.0f;
	/// <summary>
	/// 1 forward, -1 reverse; ChangingGear sets it, and in automatic mode reverse swaps the roles
	/// of gas and brake.
	/// </summary>
	public int direction = 1;
	public float downForce = 25.0f;

	#endregion

	#region New Flags

	/// <summary>
	/// KillOrStartEngine sets 0 and StartEngine sets 1; at 0.25 or below, _gasInput returns 0 and
	/// the RPM target loses both throttle and idle.
	/// </summary>
	public float fuelInput = 1.0f;
	public bool semiAutomaticGear;
	public int totalGears = 6;
	[Range(0, 0.5f)]
	public float gearShiftingDelay = 0.35f;
	public bool autoReverse = true;
	public bool automaticGear = true;
	public bool automaticClutch = true;
	private bool canGoReverseNow;

	public bool ABS = true;
	public bool ABSAct = false; //For debugging
	public bool TCS = true;
	public bool TCSAct = false; //For debugging
	public bool ESP = true;
	public bool ESPAct = false; //For debugging
	public bool tractionHelper = true;

	[Range(0.05f, 0.5f)]
	public float ABSThreshold = 0.35f;
	[Range(0.05f, 0.5f)]
	public float TCSThreshold = 0.25f;
	[Range(0, 1.0f)]
	public float TCSStrength = 1.0f;

	[Range(0.05f, 0.5f)]
	public float ESPThreshold = 0.25f;
	[Range(0.1f, 1.0f)]
	public float ESPStrength = 0.5f;

	[Range(0, 1.0f)]
	public float steerHelperStrength = 0.1f;
	[Range(0, 1.0f)]
	public float tractionHelperStrength = 0.1f;

	[Range(0.75f, 2.0f)]
	public float engineInertia = 1.0f;
	public float turboBoost;
	public bool useNOS = false;
	//NOS Block Setting
	public float NoS = 100.0f;
	/// <summary>
	/// Units drained per second; refill runs at two thirds of this rate.
	/// </summary>
	private float NoSConsumption = 25.0f;
	[HideInInspector]
	public float boostInput = 1.0f;
	/// <summary>
	/// Seconds since boost last drained; refill starts only after 3.
	/// </summary>
	private float NoSRegenerateTime = 10.0f;

	public bool useTurbo = false;
	public bool useRevLimiter = true;
	public bool useExhaustFlame = true;
	public bool engineRunning;
	bool engineStarting;

	#endregion

	#region Wrapped Inputs and Flags

	/// <summary>
	/// Example: automatic gearbox reversing (direction -1) with the brake pedal at 1 returns 1, so
	/// the reverse gear gets throttle from the brake pedal.
	/// </summary>
	internal float _gasInput
	{
		get
		{
			if(fuelInput <= 0.25f)
				return 0.0f;
			if(!automaticGear || semiAutomaticGear)
			{
				if(!changingGear && !cutGas)
					return Mathf.Clamp01(gasInput);
				else
					return 0.0f;
			}
			else
			{
				if(!changingGear && !cutGas)
					return (direction == 1) ? Mathf.Clamp01(gasInput) : Mathf.Clamp01(brakeInput);
				else
					return 0.0f;
			}

		}
		set
		{
			gasInput = value;
		}
	}

	/// <summary>
	/// Mirror of _gasInput: in automatic reverse the gas pedal acts as the brake.
	/// </summary>
	internal float _brakeInput
	{
		get
		{
			if(!automaticGear || semiAutomaticGear)
				return Mathf.Clamp01(brakeInput);
			else
			{
				if(!cutGas)
					return (direction == 1) ? Mathf.Clamp01(brakeInput) : Mathf.Clamp01(gasInput);
				else
					return 0.0f;
			}
		}
		set
		{
			brakeInput = value;
		}
	}
	
	bool OverTorque()
	{
		if(speed > maxspeed)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Multiplier used in ApplyMotorTorque; it passes boostInput only with NOS on, more than 5 left
	/// and at least half throttle, otherwise 1.
	/// </summary>
	internal float _boostInput
	{
		get
		{
			if(useNOS && (NoS > 5.0f) && (_gasInput >= 0.5f))
				return (boostInput);
			else
				return (1.0f);
		}
		set
		{
			boostInput = value;
		}
	}
	#endregion

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// An AudioSource and COM must be present; without a Rigidbody only a log is written and
	/// _rigidbody stays null.
	/// </summary>
	void Start()
	{				
		if (GetComponent<Rigidbody>() != null)
		{
			_rigidbody = GetComponent<Rigidbody>();
		}
		else
		{
			Debug.Log("Must add Rigidbody to Object " + gameObject.name);
		}
		_audioSource = GetComponent<AudioSource>();		
		_audioSource.clip = carEngineIdle; 
		// wheelList must have at least as many entries as wheelControllerList.
		for (int i = 0; i < wheelControllerList.Count; i++) {
			wheelControllerList[i].wheelModel = wheelList[i];
		}

		_rigidbody.centerOfMass = transform.InverseTransformPoint(COM.position);
		orgSteerAngle = steerAngle;
		
		// defMaxSpeed starts at 0, so this first call builds the gear tables unless maxspeed is 0.
		TorqueCurve(); 
	}

	/// <summary>
	/// Toggles the engine; presses during the one-second crank are ignored because engineStarting
	/// is true.
	/// </summary>
	public void KillOrStartEngine()
	{
		if(engineRunning && !engineStarting)
		{
			engineRunning = false;
			fuelInput = 0.0f;
		}
		else
		{
			if(!engineStarting)
				StartCoroutine("StartEngine");
		}
	}
	
	/// <summary>
	/// Cranks the engine for a second, then gives it fuel again.
	/// </summary>
	internal IEnumerator StartEngine()
	{
		engineStarting = true;
		yield return new WaitForSeconds(1.0f);
		engineRunning = true;
		fuelInput = 1.0f;
		engineStarting = false;
	}

	// TouchInput
	void Inputs()
	{
		// Pressing both directions cancels to 0.
		if (inputLeft && inputRight)
		{
			steerInput = 0;
		}
		else
		{
			if (inputLeft)
			{
				steerInput = -1;
			}
			else
			{
				if (inputRight)
				{
					steerInput = 1;
				}
				else
				{
					steerInput = 0;
				}
			}
		}

		if (inputUp && inputDown)
		{
			gasInput = 0;
		}
		else
		{
			if (inputUp)
			{
				gasInput = 1;
			}
			else
			{
				if (inputDown)
				{
					gasInput = -1;
				}
				else
				{
					gasInput = 0;
				}
			}
		}

		// Pressing down sets gas to -1 and brake to 1; the wrapped _gasInput clamps the -1 away.
		brakeInput = Mathf.Clamp01(-gasInput);
	}
	
	void Update()
	{
		Inputs();

		//Automatic
		GearBox();

		// GearBox runs first because StartCoroutine sets changingGear at once, so Clutch starts
		// disengaging in the same frame a shift begins.
		Clutch();
		Turbo();
		Audio();
	}

	// Audio
	void Audio()
	{
        _audioSource.volume = 0.7f;
		// Maps the RPM ratio onto a pitch of 0.5 to 2; at 3500 of 7000 RPM the target is 1.25.
		_audioSource.pitch = Mathf.Lerp(_audioSource.pitch, Mathf.Lerp(0.5f,2.0f, engineRPM / maxEngineRPM), Time.deltaTime * 50.0f);
		if(!_audioSource.isPlaying)
			_audioSource.Play();
	}
	
	void FixedUpdate()
	{
		//Calculate Speed Of Car
		speed = _rigidbody.velocity.magnitude * 3.6f;

		steerAngle 	= Mathf.Lerp(orgSteerAngle, highspeedsteerAngle,speed / highspeedsteerAngleAtspeed);
		
		//Calculate Engine Rotation (RPM), Use WheelRPM
		rawEngineRPM = Mathf.Clamp( Mathf.MoveTowards(rawEngineRPM, (maxEngineRPM * 1.1f) * Mathf.Clamp01(Mathf.Lerp(0.0f, 1.0f, (1.0f - clutchInput) * ((wheelControllerList[2].wheelRPMSpeed + wheelControllerList[3].wheelRPMSpeed) * direction /2.0f / gearSpeed[currentGear])) + (_gasInput * clutchInput + idleInput) * fuelInput), engineInertia * 100.0f), 0.0f, maxEngineRPM * 1.1f);
		// Smoothing runs faster at high RPM, so the engine falls slowly near idle and tracks
		// quickly near the limit.
		engineRPM = Mathf.Lerp(engineRPM, rawEngineRPM, Mathf.Lerp(Time.fixedDeltaTime * 5.0f, Time.fixedDeltaTime * 50.0f, rawEngineRPM / maxEngineRPM));
		
		//If using automatic reverse
		if(autoReverse)
		{
			canGoReverseNow = true;
		}
		else
		{
			if(_brakeInput < 0.1f && speed < 5)
			{
				canGoReverseNow = true;
			} 
			else 
			{
				//If player tapping reverse while previos condition fulfilled
				if(_brakeInput > 0.0f)
				{
					if((transform.InverseTransformDirection(_rigidbody.velocity).z) > 1.0f)
					{
						canGoReverseNow = false;
					}
				}
			}
		}
		
		//Set the torque for each wheel considering type car
		switch(_carType)
		{
			case CarTypes.FWD:
				ApplyMotorTorque(wheelControllerList[0].wc, engineTorque);	
				ApplyMotorTorque(wheelControllerList[1].wc, engineTorque);
				break;
			case CarTypes.RWD:
				ApplyMotorTorque(wheelControllerList[2].wc, engineTorque);	
				ApplyMotorTorque(wheelControllerList[3].wc, engineTorque);
				break;
			case CarTypes.AWD:
				ApplyMotorTorque(wheelControllerList[0].wc, engineTorque / 2);		
				ApplyMotorTorque(wheelControllerList[1].wc, engineTorque / 2);	
				ApplyMotorTorque(wheelControllerList[2].wc, engineTorque / 2);	
				ApplyMotorTorque(wheelControllerList[3].wc, engineTorque / 2);
				break;
		}		
			
		//Braking
		Braking();
		
		//Using the RevLimiter for protect RPM of engine
		RevLimiter();

		//Using NOS for boosting speed
		NOS();
		
		//Using steering to Front for both side 
		ApplySteering(wheelControllerList[0].wc);	
		ApplySteering(wheelControllerList[1].wc);		
		
		if(tractionHelper)
		{
			TractionHelper();
		}
		
		//Rebuild torque curves when max speed changes
		TorqueCurve();		

	}
	
	void TractionHelper()
	{
        Vector3 velocity = _rigidbody.velocity;
		velocity -= transform.up * Vector3.Dot(velocity, transform.up);
		velocity.Normalize();
	}

	/// <summary>
	/// Above 100 wheel RPM, forward slip over 0.25 cuts torque by torque*slip*strength; 3000 with
	/// slip 0.4 and strength 1 becomes 1800, while negative slip below that lowers torque and
	/// positive slip leaves it.
	/// </summary>
	public void ApplyMotorTorque(WheelCollider wc, float torque) 
	{
		//Traction Control System
		if(TCS)
		{
			WheelHit wheelhit;
			wc.GetGroundHit(out wheelhit);
			
			if(Mathf.Abs(wc.rpm) >= 100)
			{
				if(wheelhit.forwardSlip > 0.25f)
				{
					TCSAct = true;
					torque -= Mathf.Clamp(torque * wheelhit.forwardSlip * TCSStrength, 0, engineTorque);
				} 
				else 
				{
					TCSAct = false;
					torque += Mathf.Clamp(torque * wheelhit.forwardSlip * TCSStrength, -engineTorque, 0);
				}
			} 
			else 
			{
				TCSAct = false;
			}
		}		

		if(OverTorque())
			torque = 0;

		//Set MotorToque of the car by involving the gear INPUT
        wc.motorTorque = (torque *(1.0f - clutchInput) * _boostInput * _gasInput) * (engineTorqueCurve[currentGear].Evaluate(wc.GetComponent<WheelController>().wheelRPMSpeed * direction) * direction);
	}
	
	/// <summary>
	/// ABS is skipped while the handbrake is pulled so the locked rear wheels can slide.
	/// </summary>
	void ApplyBrakeTorque(WheelCollider wc, float brake)
	{
		if(ABS && handbrakeInput <= 0.1f)
		{
			WheelHit wheelhit;
			wc.GetGroundHit(out wheelhit);
			
			//Using normal brake for ABS (Anti Blok Lock)
			if((Mathf.Abs(wheelhit.forwardSlip) * Mathf.Clamp01(brake)) >= ABSThreshold)
			{ 
				ABSAct = true;
				brake = 0;
			}
			else
			{
				ABSAct = false;
			}
		}
		//Pass the value As braking moment
		wc.brakeTorque = brake;
	}
	
	// Braking
	void Braking()
	{
		// Handbrake brakes only the rear wheels at 1.5 times base torque; the front colliders are
		// not written in this branch.
		if(handbrakeInput > 0.1f)
		{
			ApplyBrakeTorque(wheelControllerList[2].wc, brake * 1.5f * handbrakeInput); 	
			ApplyBrakeTorque(wheelControllerList[3].wc, brake * 1.5f * handbrakeInput);
		}
		else
		{
            
            // Front wheels get full pedal torque, rear wheels half.
            ApplyBrakeTorque(wheelControllerList[0].wc, brake * Mathf.Clamp(_brakeInput, 0, 1));
			ApplyBrakeTorque(wheelControllerList[1].wc, brake * Mathf.Clamp(_brakeInput, 0, 1));
            ApplyBrakeTorque(wheelControllerList[2].wc, brake * Mathf.Clamp(_brakeInput, 0, 1)/2);
			ApplyBrakeTorque(wheelControllerList[3].wc, brake * Mathf.Clamp(_brakeInput, 0, 1)/2);
		}
	}

	void ApplySteering(WheelCollider wc) 
	{	
		// Scales the current speed-dependent steerAngle by a steerInput of -1 to 1.
		wc.steerAngle =  Mathf.Clamp((steerAngle) * steerInput, -steerAngle, steerAngle);	
	}
	
	// GearBox
	void GearBox()
	{
		if(engineRunning)
			idleInput = Mathf.Lerp(1.0f, 0.0f, engineRPM / minEngineRPM);
		else
			idleInput = 0.0f;
		
		// Holding brake above 0.9 while nearly stopped or rolling back asks for gear -1, which
		// ChangingGear turns into gear 0 with direction -1.
		if(brakeInput > 0.9f)
		{
			if((transform.InverseTransformDirection(_rigidbody.velocity).z) < 1.0f && canGoReverseNow && automaticGear && !semiAutomaticGear && !changingGear && direction != -1)
			{
				StartCoroutine("ChangingGear", -1);
			}
		}
		// Releasing the brake while reversing shifts back to first gear forward.
		if(brakeInput < 0.1f)
		{
			if((transform.InverseTransformDirection(_rigidbody.velocity).z) > -1.0f && direction == -1 && !changingGear && automaticGear && !semiAutomaticGear)
			{
				StartCoroutine("ChangingGear", 0);
			}
		}
		
		if(automaticGear)
		{
			// Upshifts at 70% of the current gear's top speed with the front-left wheel rolling
			// forward; with 220 km/h and 6 gears, first is 36.7 km/h and shifts up at 25.7.
			if(currentGear < totalGears - 1 && !changingGear && speed >= gearSpeed[currentGear] * 0.7f && wheelControllerList[0].wc.rpm > 0)
			{
				if(!semiAutomaticGear)
				{
					StartCoroutine("ChangingGear", currentGear + 1);
				}
				else
				{
					if(semiAutomaticGear && direction != -1)
					{
						StartCoroutine("ChangingGear", currentGear + 1);
					}
				}
			}
			// Downshifts below half the lower gear's top speed, so second gear drops to first
			// under 18.3 km/h in that example.
			if(currentGear > 0 && !changingGear && speed < gearSpeed[currentGear - 1] * 0.5f && direction != -1)
			{
				StartCoroutine("ChangingGear", currentGear - 1);
			}
		}
	}

	// Clutch
	void Clutch()
	{
		// Below 10 km/h the target runs from 1 with no gas to 0.2 at full gas, reaching 0 once
		// average rear wheel speed hits 10, so the car can pull away.
		if(speed <= 10 && !cutGas)
		{					
			clutchInput = Mathf.Lerp(clutchInput, Mathf.Lerp(1.0f, Mathf.Lerp(0.2f, 0, (wheelControllerList[2].wheelRPMSpeed + wheelControllerList[3].wheelRPMSpeed) / 2 / 10), Mathf.Abs(_gasInput)), Time.deltaTime * 50);
		}
		else
		{
			if(!cutGas)
			{
				// Above 10 km/h the clutch goes in during shifts and out otherwise.
				if(changingGear)
				{
					clutchInput = Mathf.Lerp(clutchInput, 1, Time.deltaTime * 10);
				}
				else
				{
					clutchInput = Mathf.Lerp(clutchInput, 0, Time.deltaTime * 10);
				}
			}
		}
				
		if(cutGas || handbrakeInput >= 0.1f)
		{
			clutchInput = 1;
		}
		clutchInput = Mathf.Clamp01(clutchInput);
	}

	/// <summary>
	/// With maxspeed 220 and 6 gears, gear speeds step by 36.7 up to 220; first gear holds 1 up to
	/// 36.7 and falls to 0 at 57.5, and each higher gear peaks at the previous gear's top, drops to
	/// 0.1 at its own and to -3 at twice that.
	/// </summary>
	public void TorqueCurve()
	{
		if(defMaxSpeed != maxspeed)
		{		
			// Returns without updating defMaxSpeed, so the next call builds the tables with one
			// gear.
			if(totalGears < 1)
			{
				totalGears = 1;
				return;
			}

			gearSpeed = new float[totalGears];
			engineTorqueCurve = new AnimationCurve[totalGears];	
			currentGear = 0;
			for(int i = 0; i < engineTorqueCurve.Length; i ++)
			{
				engineTorqueCurve[i] = new AnimationCurve(new Keyframe(0,1));
			}			
			for(int i = 0; i < totalGears; i++)
			{
				gearSpeed[i] = Mathf.Lerp(0, maxspeed, (float)(i + 1)/totalGears);//Velocity By Gear particular to each CAR Remember setting
				if(i != 0)
				{
					engineTorqueCurve[i].MoveKey(0, new Keyframe(0, Mathf.Lerp(0.25f, 0, (float)(i + 1)/totalGears)));
					engineTorqueCurve[i].AddKey(Mathf.Lerp(0, maxspeed, (float) i / totalGears), Mathf.Lerp(1f, 0.25f, (float) i / totalGears));
					engineTorqueCurve[i].AddKey(gearSpeed[i], 0.1f);
					engineTorqueCurve[i].AddKey(gearSpeed[i]*2.0f, -3f);
					engineTorqueCurve[i].postWrapMode = WrapMode.Clamp;
				}
				else
				{
					engineTorqueCurve[i].MoveKey(0, new Keyframe(0, 1));
					engineTorqueCurve[i].AddKey(Mathf.Lerp(0, maxspeed, (float)(i+1) / totalGears), 1);
					engineTorqueCurve[i].AddKey(Mathf.Lerp(25f, maxspeed, (float)(i+1) / totalGears), 0);
					engineTorqueCurve[i].postWrapMode = WrapMode.Clamp;
				}
			}
		}
		defMaxSpeed = maxspeed;
	}

	/// <summary>
	/// changingGear blocks further shifts and cuts _gasInput for the whole delay.
	/// </summary>
	internal IEnumerator ChangingGear(int gear)
	{
		changingGear = true;
		yield return new WaitForSeconds(gearShiftingDelay);
		
		if(gear == -1)
		{
			currentGear = 0;
			direction = -1;
		}
		else
		{
			currentGear = gear;
			direction = 1;
		}
		
		changingGear = false;
	}

	void RevLimiter()
	{
		// Hysteresis: at 7000 max, gas cuts at 7350 and returns only below 7000.
		if(useRevLimiter && engineRPM >= maxEngineRPM * 1.05f)
		{
			cutGas = true;
		}
		else
		{
			if(engineRPM < maxEngineRPM)
			{
				cutGas = false;
			}
		}
	}
		
	//Nitrous
	void NOS()
	{
		if (useNOS)
		{
			if ((boostInput > 1.5f)&& (_gasInput >= 0.8f)&&(NoS > 5.0f))
			{
				NoS = NoS - NoSConsumption * Time.deltaTime;
				NoSRegenerateTime = 0;
			}
			else 
				{
					if (NoS < 100)
					{
						if (NoSRegenerateTime > 3)
							NoS = NoS + (NoSConsumption / 1.5f)*Time.deltaTime;
					}
					NoSRegenerateTime = NoSRegenerateTime + Time.deltaTime;
				}
		}
	}
	
	// Turbo
	void Turbo()
	{
		if(useTurbo)
		{
			// Each term reaches 30 only near full value: full gas alone gives 30, while 0.9 gas
			// gives about 10.5.
			turboBoost = Mathf.Lerp(turboBoost, Mathf.Clamp(Mathf.Pow(_gasInput, 10.0f) * 30 + Mathf.Pow(engineRPM / maxEngineRPM , 10.0f) * 30, 0, 30), Time.deltaTime * 10);	
		}
	}
		
	//Options
	public enum CarTypes
	{
		FWD, //FrontWheelDrive
		RWD, //RearWheelDrive
		AWD //AllWheelDrive
	}
}
