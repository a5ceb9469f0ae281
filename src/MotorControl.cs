/*
 * Drives a two-wheeled vehicle by turning MotorInput values into WheelCollider torque, brakes and
 * steering, and keeps the wheel models, body lean, sounds and particles in step with them. Start
 * creates one WheelCollider child per wheel model and tunes its suspension and friction. Each
 * frame, Update computes speed and runs ControlUpdate, which sets crash friction and centre of
 * mass, shifts gears by motorRPM, picks curTorque from sprint and nitro state, and then places the
 * wheel models through AdjustWheel. Each physics step, FixedUpdate runs Control, which smooths
 * steering and lean, derives motorRPM and applies brake and motor torque, and then DoRoll spins
 * the body while airborne. The two loops share speed, motorRPM, currentGear, curTorque, brackF and
 * groundHit, each reading values the other last wrote.
 */
using UnityEngine;
using System;
using RacingGameKit;

public class MotorControl : MonoBehaviour {
	public float suspensionDistance = 0.2f;  // default 0.2f
	public float springs = 1000f;
	public float dampers = 2f;
	public float torque = 100f;      // default 100
	public float nitroTorque = 150f;	// default 150
	[HideInInspector]
	public float curTorque = 100;    // default 100
	public float brakeTorque = 2000f;
	public float wheelWeight = 3f;   // default 3
	public Vector3 massCentre = new Vector3(0f, -0.6f, 0f);

	public MotorInput input;             	// abstract input

	public Transform wheelFront;      // set graphical wheels here before
	public Transform wheelBack;
	public BoxCollider bodyCollider;   //  set box collider here before
	public GameObject brakeParticle;
	public GameObject nitroParticle;

	public float maxSteerAngle = 30f;
	public float maxTurn = 1f;

	private Vector3 currentMassCentre;
	private JWheelDrive wheelDrive = JWheelDrive.Front;
	
	private float motorRPM = 0f;
	private float nitroPower = 25f;
	
	public float NitroPower
	{
		get { return nitroPower; }
		// Clamps to 0..nitroPowerMax, so adding 30 to a pool of 90 leaves 100.
		set { nitroPower = Mathf.Clamp(value, 0f, nitroPowerMax); }
	}
	[HideInInspector]
	public float nitroPowerMax = 100f;

	/// <summary>
	/// motorRPM thresholds for automatic shifting; shiftDelay is a timeSinceLevelLoad deadline, and
	/// its starting value of 1 blocks shifts for the first second after load.
	/// </summary>
	private static float shiftDownRPM = 1500f;
	private static float shiftUpRPM = 2500f;
	private float shiftDelay = 1f;
	private static float idleRPM = 500f;

	private static float stiffness = 0.1f;
	private static float swyStiffness = 0.1f;
	
	/// <summary>
	/// Ratio per gear. Gear 0 has ratio 0, so in that gear both the motorRPM target and the motor
	/// torque are zero.
	/// </summary>
	private static float[] gears = new float[] {0f, 9f, 6f, 4.5f, 3f, 2.5f};

	/// <summary>
	/// Torque factor indexed by motorRPM / 250, e.g. 1800 rpm gives index 7 and factor 1; indexes
	/// are clamped to the table.
	/// </summary>
	private static float[] efficiencyTable = new float[] {0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 1f, 1f,
		0.95f, 0.8f, 0.7f, 0.6f, 0.5f, 0.45f, 0.4f, 0.36f, 0.33f, 0.3f, 0.2f, 0.1f, 0.05f};
	private static float efficiencyTableStep = 250f;

	[HideInInspector]
	public float speed = 0f;
	private float curSteer = 0f;
	[HideInInspector]
	public bool groundHit;
	[HideInInspector]
	public int currentGear = 1;

	private float wantedRPM = 0f;
	private float curRotation = 0f;

	private float brackF = 0f;
	[HideInInspector]
	public bool shifmotor = false;

	public AudioClip startNitro;
	public AudioClip stopNitro;
	public AudioClip ShiftAudio;

	[HideInInspector]
	public bool isNowNitro;
	#region roll
	[HideInInspector]
	public bool roll= false;
	[HideInInspector]
	public RollAxis rollAxis;
	int rollStep = 0;
	int roolSpeed = 20;
	#endregion
	/// <summary>
	/// Per-wheel state; rotation is the model's accumulated spin in degrees and curY is the highest
	/// local y its axle may take.
	/// </summary>
	private class WheelData {
		public Transform  transform;
		public GameObject go;
		public WheelCollider col;
		public Transform axle;
		public Vector3 startPos;
		public float rotation;
		public float maxSteer;
		public bool motor;
		public float curY;
	}
	private WheelData[] wheels;
	private GameObject[] Particle = new GameObject[2];
	
	/// <summary>
	/// Reads the radius by briefly adding a WheelCollider to the wheel model and then destroying
	/// it. The real collider lives on a new child at the wheel's position with the vehicle's
	/// rotation. The curY argument is replaced by the axle's local y.
	/// </summary>
	private WheelData SetWheelParams(Transform wheel,Transform axle,float maxSteer, bool motor,float curY) {
		if (wheel==null) {
			throw new Exception("wheel not connected to script!");
		}
		WheelData w = new WheelData();
		GameObject go = new GameObject("WheelCollider");
		go.transform.parent = transform;
		go.transform.position = wheel.position;
		go.transform.eulerAngles = transform.eulerAngles;
		curY =axle.localPosition.y;
		wheel.transform.gameObject.AddComponent<WheelCollider>();
		WheelCollider col = (WheelCollider)go.AddComponent(typeof(WheelCollider));
		col.transform.localScale = wheel.transform.localScale;
		col.radius = wheel.transform.GetComponent<WheelCollider>().radius;
		Destroy(wheel.transform.GetComponent<WheelCollider>());
		go.AddComponent("Wheel Skidmarks");
		col.motorTorque = 0;
		w.transform=wheel;
		w.axle = axle;
		w.curY = curY;
		w.go = go;
		w.col = col;
		w.startPos = axle.transform.localPosition;
		w.maxSteer = maxSteer;
		w.motor = motor;
		return w;
	}

	void  Start (){

		nitroParticle.SetActive (false);
		wheels = new WheelData[2];
		// wheelDrive is only set to Front, so only the front wheel is motorised; the back wheel
		// also gets maxSteer 0, so only the front steers.
		bool f = wheelDrive == JWheelDrive.Front || wheelDrive == JWheelDrive.All;
		bool b = wheelDrive == JWheelDrive.Back || wheelDrive == JWheelDrive.All;

		wheels[0] = SetWheelParams(wheelFront, wheelFront, maxSteerAngle,f, wheelFront.localPosition.y);
		wheels[1] = SetWheelParams(wheelBack, wheelBack, 0, b, wheelBack.localPosition.y);
		
		foreach (WheelData w in wheels) {
			WheelCollider col = w.col;
			col.suspensionDistance = this.suspensionDistance;
			JointSpring spring = col.suspensionSpring;
			spring.spring = springs;
			spring.damper = dampers;
			col.suspensionSpring = spring;
			col.mass = wheelWeight;
			WheelFrictionCurve friction = col.forwardFriction;
			friction.asymptoteValue = 5000f;
			friction.extremumSlip = 2f;
			friction.asymptoteSlip = 20f;
			friction.stiffness = stiffness;
			col.forwardFriction = friction;
			friction = col.sidewaysFriction;
			friction.asymptoteValue = 7500f;
			friction.asymptoteSlip = 2f;
			friction.stiffness = swyStiffness;
			col.sidewaysFriction = friction;
		}
	}
	
	void  Update (){
		// Eases volume toward 0 while paused and toward 1.5 otherwise; ControlUpdate also moves
		// the volume later in the same frame.
		if (audio) {
			if(GameStaticData.pauseController.activatePause){
				audio.volume = Mathf.Lerp(audio.volume, 0, 0.05f);
			}else {
				audio.volume = Mathf.Lerp(audio.volume, 1.5f, 0.05f);
			}

		}
		// Velocity scaled by 3.5, so 10 m/s reads as a speed of 35.
		speed = rigidbody.velocity.magnitude * 3.5f;
		ControlUpdate ();
	}

	void  FixedUpdate (){
		Control ();
		DoRoll ();
	}

	void  ShiftUp (){
		float t = Time.timeSinceLevelLoad;
		if(t < shiftDelay){
			return;
		}
		if (currentGear < gears.Length - 1) {
			currentGear += 1;
			if(audio)
				audio.PlayOneShot (ShiftAudio);
			shiftDelay = t + 0.1f;
		}
	}
	
	void  ShiftDown (){
		float t = Time.timeSinceLevelLoad;
		if(t < shiftDelay){
			return;
		}
		if (currentGear > 0) {
			currentGear -= 1;
			shiftDelay = t + 0.1f;
		}
	}

	
	void  ControlUpdate (){
		float v = 0f;
		bool brake = false;

		bool isCrash = input.isCrash;
		float inputSteer = 0f;		//if isCrash => 0
		if (!isCrash) {
			inputSteer = input.Horizontal;
			v = input.Vertical;
			brake = input.Brake;
		}

		
		// A crash zeroes the centre of mass and makes the body grip (Maximum combine); otherwise
		// it slides with near-zero friction.
		if (isCrash) {
			currentMassCentre = Vector3.zero;
			bodyCollider.material.dynamicFriction = 0.1f;
			bodyCollider.material.dynamicFriction2 = 0.1f;
			bodyCollider.material.staticFriction = 0.5f;
			bodyCollider.material.staticFriction2 = 0.5f;
			bodyCollider.material.frictionCombine = PhysicMaterialCombine.Maximum;
		} else {
			currentMassCentre = massCentre;
			bodyCollider.material.dynamicFriction = 0f;
			bodyCollider.material.dynamicFriction2 = 0f;
			bodyCollider.material.staticFriction = 0.1f;
			bodyCollider.material.staticFriction2 = 0.1f;
			bodyCollider.material.frictionCombine = PhysicMaterialCombine.Minimum;
			v = input.Vertical;
			brake = input.Brake;
		}

		rigidbody.centerOfMass = currentMassCentre;
			
		// Gear 1 with reverse input drops to gear 0 once nearly stopped; gear 0 with throttle goes
		// back to 1 below speed 5. Otherwise it shifts up above 2500 rpm on throttle without
		// brake, and down below 1500 rpm but not under gear 1. Each shift sets a 0.1 s delay.
		if ((currentGear == 1) && (v < 0f)) {
			if (speed < 1) {
				ShiftDown();
			}
		} else if ((currentGear == 0) && (v > 0f)) {
			if (speed < 5) {
				ShiftUp();
			}
		} else if ((motorRPM > shiftUpRPM) && (v > 0f) && (!brake)) {
			// 	case shift UP
			ShiftUp();
		} else if ((motorRPM < shiftDownRPM) && (currentGear > 1)) {
			// case shift down
			ShiftDown();
		}
			
		if (audio) {
			// Pitch rises with RPM, e.g. 2500 rpm gives 1 + 2000/4000 = 1.5, clamped to 1..3. The
			// volume dips toward 0.1 while a shift delay runs.
			audio.pitch = Mathf.Clamp(1f + ((motorRPM - idleRPM) / (2f * (shiftUpRPM - idleRPM))), 1f, 3f);
			if (Time.timeSinceLevelLoad < shiftDelay) {
				audio.volume = Mathf.MoveTowards(audio.volume, 0.1f, 0.3f);
			} else {
				audio.volume = Mathf.MoveTowards(audio.volume, 1f, 0.1f);
			}
		}
		// Torque is chosen in priority order: start sprint 500, reset sprint 400, forced nitro
		// (does not drain the pool), pooled nitro, then base torque. Outside a started race it is
		// always base torque.
		if(GameStaticData.myRaceManager.raceState == RaceState.Started){
			if(input.isStartSprint){
				curTorque = 500;
			}else if(input.isResetSprint)
			{
				curTorque = 400;
			}else if (input.forceNitro) {
				if (!isNowNitro) {
					isNowNitro = true;
					if (audio) {
						audio.PlayOneShot(startNitro);
					}
				}
				curTorque = nitroTorque;
				nitroParticle.SetActive(true);  // enable particles
			} else if (input.Nitro && (speed > 10) && (shifmotor) && !isCrash) {	// nitro
				// shifmotor is cleared once the pool is empty and set again only when it exceeds
				// 10 with nitro released. An empty pool cannot restart nitro until it refills. The
				// pool drains 15 per second, so the default 25 lasts about 1.7 s.
				if(nitroPower <=0){
					shifmotor = false;
				}
				if (!isNowNitro) {
					isNowNitro = true;
					if (audio) {
						audio.PlayOneShot(startNitro);
					}
				}
				
				nitroPower = Mathf.MoveTowards (nitroPower, 0, Time.deltaTime * 15);
				
				curTorque = (nitroPower > 0) ? nitroTorque : torque;
				nitroParticle.SetActive(true);  // enable particles
			} else {
				if (nitroPower > 10) {
					shifmotor = true;
				}
				
				if (isNowNitro) {
					isNowNitro = false;
					if (audio) {
						audio.PlayOneShot(stopNitro);
					}
				}
				curTorque = torque;
				nitroParticle.SetActive(false);  // disable particles
			}
		}else{
			curTorque = torque;
			nitroParticle.SetActive(false);  // disable particles
		}
		AdjustWheel(brake, v, input.Horizontal, isCrash);
	}
	
	/// <summary>
	/// Runs each physics step. Steering eases toward input times maxSteerAngle, and the body leans
	/// on z by -curSteer * maxTurn * clamp(speed/100). For example, full steer at speed 50 targets
	/// -15 degrees. The lean applies only on the ground and when not crashed.
	/// </summary>
	void  Control (){
		float v = 0f;
		bool brake = false;
		
		bool isCrash = input.isCrash;
		float inputSteer = 0f;		//if isCrash => 0
		if (!isCrash) {
			inputSteer = input.Horizontal;
			v = input.Vertical;
			brake = input.Brake;
		}

		curSteer = Mathf.LerpAngle(curSteer, inputSteer * maxSteerAngle, Time.deltaTime * 10);
		
		Vector3 angles = transform.eulerAngles;
		angles.z = Mathf.LerpAngle (angles.z, -curSteer * maxTurn * Mathf.Clamp (speed / 100, 0, 1), 0.1f);
		if ((!isCrash) && (groundHit)) {
			transform.eulerAngles = angles;
		}
		// Moves 10% per step toward 5500 * v, so from 0 at full throttle it gives 550, then 1045;
		// braking resets it to 0.
		wantedRPM = (5500f * v) * 0.1f + wantedRPM * 0.9f;				// speed 5500f

		float rpm = 0f;
		int motorisedWheels = 0;
		int i;
		for (i = 0; i < wheels.Length; i++) {   // module torque
			WheelCollider col = wheels [i].col;
			if (wheels [i].motor) {
				// While braking in gear 1, the motor RPM sample is v * 500 instead of the
				// collider's rpm.
				if (brake && (currentGear == 1)) {
					rpm += v * idleRPM;
				} else {
					rpm += col.rpm;
				}
				motorisedWheels++;
			}

			// Reverse input brakes every wheel, but brake alone brakes only the back wheel. brackF
			// becomes 10 when brake and throttle are both held, else 5, and AdjustWheel treats
			// values above 3 as braking.
			if ((brake) || (v < 0f)) {     // brake
				if ((v < 0f) || ((brake) && (wheels [i] == wheels [1]))) {
					if(brake && v >0){
						brackF = 10;
					}else{
						brackF = 5;
					}
					wantedRPM = 0f;
					col.brakeTorque = brakeTorque;
					wheels [i].rotation = curRotation;
				}
			} else {  // no gas
				// Coasting applies a drag brake of 200 with no throttle and 1 with throttle.
				// brackF is 1 above speed 20, 3 from just over 1 up to 20, and 0 otherwise.
				if (v == 0) {
					col.brakeTorque = 200f;
				} else {
					col.brakeTorque = 1f;
					col.brakeTorque = 1f;
				}	
				if (speed > 1f) {
					if(speed>20){brackF = 1f;}else{brackF = 3f;}
				} else {
					brackF = 0;
				}
				curRotation = wheels [i].rotation;
			}
			// Advances by rpm * 6 * deltaTime degrees, so 60 rpm turns the model 360 degrees per
			// second.
			wheels [i].rotation = Mathf.Repeat (wheels [i].rotation + Time.deltaTime * col.rpm * 360.0f / 60f, 360f);
			wheels [i].transform.localRotation = Quaternion.Euler (wheels [i].rotation, 0, 0);
		}
		
		if (motorisedWheels > 1) {
			rpm = rpm / motorisedWheels;
		}
		// Smooths 5% per step toward |average wheel rpm * gear ratio|, e.g. 400 rpm in gear 2
		// targets 2400. Values over 5500 snap back to 5200.
		motorRPM = 0.95f * motorRPM + 0.05f * Mathf.Abs(rpm * gears [currentGear]);
		if (motorRPM > 5500f)           // maximal speed (5500)
			motorRPM = 5200;

		// update wheel torque
		int j;
		for (j = 0; j < wheels.Length; j++) {
			if (wheels [j].motor) {
				// A wheel spinning faster than wantedRPM gets no torque. Otherwise torque eases
				// 10% toward curTorque * ratio * efficiency, e.g. 100 * 9 * 0.8 = 720 at 1000 rpm
				// in gear 1. While braking, the old torque is kept.
				if (Mathf.Abs (wheels [j].col.rpm) > Mathf.Abs (wantedRPM)) {
					wheels [j].col.motorTorque = 0;
				} else {
					if (!brake) {
						int e = (int)(motorRPM / efficiencyTableStep);
						if (e >= efficiencyTable.Length)
							e = efficiencyTable.Length - 1;
						if (e < 0)
							e = 0;
						float newTorque = curTorque * gears [currentGear] * efficiencyTable [e];    // module torque A(RPM)*gaer, curTorque*(gaer*A(RPM))
						float oldTorque = wheels [j].col.motorTorque;
						wheels [j].col.motorTorque = (oldTorque * 0.9f + newTorque * 0.1f);
					}
				}
			}
		}
	}
	
	void  AdjustWheel (bool brake, float accel, float steer, bool isCrash){
		for (int i = 0; i < wheels.Length; i++) {
			Vector3 vpos = wheels [i].axle.localPosition;
			WheelCollider col = wheels [i].col;
			WheelHit hit;
			if (col.GetGroundHit(out hit)) {
	
				// Each wheel gets one brake particle, made when first needed and parented to the
				// vehicle. Only the back wheel (index 1) starts emitting and playing sound.
				if (brakeParticle) {
					if (Particle[i] == null) {
						Particle[i] = Instantiate (brakeParticle, wheels [i].transform.position, Quaternion.identity) as GameObject;
						Particle[i].name = "WheelParticle";
						Particle[i].transform.parent = transform;
					}
					ParticleEmitter emitter = Particle[i].GetComponent<ParticleEmitter>();
					float slipSpeed = Mathf.Abs(hit.sidewaysSlip);
					if (slipSpeed > 5 || ((brake || (brackF >3) || (accel < 0)) && (speed > 10) && (currentGear > 0))) {
						if (i == 1) {
							if (!Particle[i].audio.isPlaying)
								Particle[i].audio.Play ();
							emitter.emit = true;
							if(GameStaticData.pauseController.activatePause){
								Particle[i].audio.volume = Mathf.Lerp(Particle[i].audio.volume, 0, 0.01f);
							}else{
								Particle[i].audio.volume = Mathf.Clamp (speed / 25, 0f, 1);
							}
						}
					} else {
						emitter.emit = false;
						Particle[i].audio.volume = 0f;
					}
						
				}
				// Lowers the axle by how far the wheel centre sits above the contact point minus
				// the radius, converted by the x scale. This keeps the model on the ground. It may
				// drop to -10 but never rise above its starting y.
				vpos.y -= Vector3.Dot(wheels [i].transform.position - hit.point, Vector3.up / transform.lossyScale.x) - col.radius;
				vpos.y = Mathf.Clamp(vpos.y, -10, wheels [i].curY);
				if (!isCrash) {
					rigidbody.angularDrag = 10;
				} else {
					rigidbody.angularDrag = 0;
				}
				groundHit = true;
				// The player's wheels jitter by up to ±0.025 above speed 20.
				if(input.isPlayer && speed > 20)
					vpos.y = vpos.y + ((0.5f - UnityEngine.Random.value) * 0.1f);

			} else {
				// groundHit is overwritten per wheel, so after the loop it holds the back wheel's
				// result. An airborne wheel adds 1600 of downward force and drops its axle to full
				// suspension extension.
				groundHit = false;
				rigidbody.angularDrag = 10;
				rigidbody.AddForce(0, -1600f, 0);   // air
				vpos.y = wheels [i].startPos.y - suspensionDistance;
			}
			wheels [i].axle.localPosition = vpos;
		
			// Braking allows full steer. Otherwise the limit is divided by clamp(speed / scale /
			// maxSteerAngle, 1, maxSteerAngle), e.g. speed 90 with maxSteerAngle 30 and scale 1
			// gives a divisor of 3, for 10 degrees.
			if (brake) {
				col.steerAngle = steer * wheels [i].maxSteer;
			} else {
				float localMaxSteerAngle = Mathf.Clamp (speed / transform.lossyScale.x / maxSteerAngle, 1, maxSteerAngle);
				col.steerAngle = steer * (wheels [i].maxSteer / localMaxSteerAngle);
			}
		}
	}
	
	void  OnValidate (){
		input = GetComponent<MotorInput>();
		// Takes the first BoxCollider whose root is this object, which matches only when this
		// object is a hierarchy root.
		BoxCollider[] col = FindObjectsOfType<BoxCollider>();
		foreach (BoxCollider c in col) {
			if (c.transform.root.gameObject == gameObject) {
				bodyCollider = c;
				break;
			}
		}
	}
	
	/// <summary>
	/// While airborne with roll set, turns 20 degrees per step for 15 steps, then 15 degrees for 4
	/// more, making 360 in all. Step 15 rewards Y and Z rolls with +30 nitro. Touching ground
	/// cancels the roll and resets its counters.
	/// </summary>
	void  DoRoll ()
	{
		if (!groundHit) {

			if (roll) {
				switch (rollAxis) {
				case RollAxis.X:
					transform.SetLocalEulerAngleX(transform.localEulerAngles.x + roolSpeed);
					break;
				case RollAxis.Y:
					transform.SetLocalEulerAngleY(transform.localEulerAngles.y + roolSpeed);
					break;
				case RollAxis.Z:
					transform.SetLocalEulerAngleZ(transform.localEulerAngles.z + roolSpeed);
					break;
				}
				rollStep ++;
				if (rollStep == 15) {
					roolSpeed = 15;
					switch (rollAxis) {
					case RollAxis.X:
						break;
					case RollAxis.Y:
						PlayExeMessage.instance.CollectSpiral();
						NitroPower += 30;
						break;
					case RollAxis.Z:
						PlayExeMessage.instance.CollectRoller();
						NitroPower += 30;
						break;
					}
				}
				if (rollStep >= 19) {
					roll = false;
					rollStep = 0;
					roolSpeed = 20;
				}
			}
		} else {
			rollStep = 0;
			roll = false;
			roolSpeed = 20;
		}
	}

}
