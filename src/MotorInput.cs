/*
 * Connects a bike's MotorFSM to its physics, animation and race bookkeeping. Start creates the
 * state machine and subscribes private handlers to all fifteen of its events. It then records the
 * spawn pose and layer, collects waypoints, starts a wrong-way check every 0.2 s and registers
 * with EliminateRank; fsm is null until then. Update turns speed thresholds into FSM events, and
 * the handlers play skin animations or apply forces. A crash schedules ResetAfterTime after 2 s;
 * Reset fires a reset event and sets needReset, which FixedUpdate consumes by moving the body back
 * onto the road and opening a one-second blinking reset window.
 */
using UnityEngine;
using System.Collections;
using RacingGameKit;

public class MotorInput : MonoBehaviour {
	
	/// <summary>
	/// Gates player-only effects (reset sprint, damage recovery, knock voices) and decides whether
	/// an eliminated bike is deactivated.
	/// </summary>
	[HideInInspector]	public bool isPlayer;
	public MotorControl control;
	public MotorPlayerSkinController playerSkin;
	[HideInInspector]	public MotorFSM fsm;
	public Racer_Register rr;
	
	/// <summary>
	/// Search radius and layer mask for the nearest-target lookup in OnAttackEnter.
	/// </summary>
	[System.Serializable]
	public class AttackSetting {
		public LayerMask attackLayer;
		public float radius = 40.0f;
	}
	public AttackSetting attackSetting;
	
	[HideInInspector]	public bool isWrongWay;
	#region ResetState
	/// <summary>
	/// True from the reset move in FixedUpdate until DisableResetState one second later;
	/// CheckWrongWay pauses while it is set.
	/// </summary>
	protected bool isResetState;
	/// <summary>
	/// Set by Reset and cleared by the next FixedUpdate, so the teleport happens in the physics
	/// step.
	/// </summary>
	private bool needReset;
	private Renderer[] renderers;
	/// <summary>
	/// Layer read in Start and restored by DisableResetState after a crash moved the bike to the
	/// temporary layer.
	/// </summary>
	private int originLayer;
	private Vector3 defaultPos;
	private Quaternion defaultRotation;
	#endregion

	/// <summary>
	/// Children of the race's DistanceTransformContainer, excluding the container itself.
	/// </summary>
	protected ArrayList waypoints;
	protected int currentWaypoint;
	
	private bool brake = false;
	private float horizontal = 0;
	private float vertical = 0;
	private bool nitro = false;
	
	[HideInInspector]	public bool isEliminated;
	[HideInInspector]	public WeaponType weapon;
	[HideInInspector]	public bool isStartSprint;
	[HideInInspector]	public bool isResetSprint;
	[HideInInspector]	public bool forceNitro;
	[HideInInspector]	public bool isShield;
	[HideInInspector]	public bool isReserve;
	public GameObject resetSprintEffect;
	public GameObject startSprintEffect;
	public GameObject shieldEffect;
	
	public bool Brake {
		get {
			return this.brake;
		}
		set {
			brake = value;
		}
	}
	
	public float Horizontal {
		get {
			return this.horizontal;
		}
		set {
			// Clamped to [-1, 1]; for example 1.5 is stored as 1.
			horizontal = Mathf.Clamp(value, -1, 1);
		}
	}
	
	public float Vertical {
		get {
			return this.vertical;
		}
		set {
			vertical = Mathf.Clamp(value, -1, 1);
		}
	}
	
	public bool Nitro {
		get {
			return this.nitro;
		}
		set {
			this.nitro = value;
		}
	}
	
	public bool isCrash {
		get {
			return fsm.currentState() == MotorFSM.State.Crash;
		}
	}
	
	protected void Start() {
		fsm = new MotorFSM();
		
		fsm.OnAttackEnter += OnAttackEnter;
		fsm.OnAttackLeave += OnAttackLeave;
		fsm.OnFlyEnter += OnFlyEnter;
		fsm.OnFlyLeave += OnFlyLeave;
		fsm.OnHurtEnter += OnHurtEnter;
		fsm.OnHurtLeave += OnHurtLeave;
		fsm.OnStandEnter += OnStandEnter;
		fsm.OnStandLeave += OnStandLeave;
		fsm.OnWeedoutEnter += OnWeedoutEnter;
		fsm.OnCrashEnter += OnCrashEnter;
		fsm.OnCrashLeave += OnCrashLeave;
		fsm.OnDriveEnter += OnDriveEnter;
		fsm.OnDriveLeave += OnDriveLeave;
		fsm.OnDriveHighSpeedEnter += OnDriveHighSpeedEnter;
		fsm.OnDriveHighSpeedLeave += OnDriveHighSpeedLeave;
		
		originLayer = gameObject.layer;
		// The first check runs at once and then every 0.2 s, so the 0.7 threshold in CheckWrongWay
		// is per 0.2 s.
		InvokeRepeating("CheckWrongWay", 0f, 0.2f);
		
		defaultPos = transform.position;
		defaultRotation = transform.rotation;
		GetWaypoints();
		
		EliminateRank.Instance().AddRacer(this);
	}
	
	protected void OnEnable() {
	}

	/// <summary>
	/// Ends blinking and restores layer and renderers if the object is disabled during a reset
	/// window.
	/// </summary>
	protected void OnDisable() {
		DisableResetState();
	}
	
	/// <summary>
	/// The 90/100 gap means a speed in between, e.g. 95, keeps the current state instead of
	/// flipping every frame; Attack, Crash, Fly, Hurt and Weedout change only through external
	/// events.
	/// </summary>
	protected void Update() {
		CheckWayPoint();
		
		switch (fsm.currentState()) {
			case MotorFSM.State.Stand:
				if (control.speed > 2f) {
					fsm.processEvent(MotorFSM.Event.START_DRIVE);
				}
				break;
			case MotorFSM.State.Drive:
				if (control.speed < 2f) {
					fsm.processEvent(MotorFSM.Event.STOP);
				} else if (control.speed > 100f) {
					fsm.processEvent(MotorFSM.Event.ARRIVE_HIGH_SPEED);
				}
				break;
			case MotorFSM.State.Drive_HighSpeed:
				if (control.speed < 90f) {
					fsm.processEvent(MotorFSM.Event.SPEED_DOWN);
				}
				break;
		}
	}
	
	protected void FixedUpdate() {
		if (needReset) {
			needReset = false;
			
			Vector3 newPos;
			Quaternion newRot;
			// Unity's bool conversion makes this false for a missing or destroyed point, which
			// falls back to the spawn pose.
			if (rr.ClosestDP) {
				newPos = rr.ClosestDP.transform.position + Vector3.up * 2f;
				newRot = rr.ClosestDP.transform.rotation;
			} else {
				newPos = defaultPos;
				newRot = defaultRotation;
			}
			transform.position = newPos;
			transform.rotation = newRot;
			RaycastHit hit;
			// Casts 50 units down against the Road layer and sets the bike 0.7 above the hit; with
			// no hit it stays at newPos.
			if (Physics.Linecast(newPos, newPos + Vector3.down * 50f, out hit, 1 << LayerMask.NameToLayer("Road"))) {
				transform.SetPositionY(hit.point.y + 0.7f);
			}
			// Clears momentum so the bike does not carry its crash velocity into the new pose.
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			
			isResetState = true;
			Invoke("DisableResetState", 1.0f);
		}
	}
	
	/// <summary>
	/// Does nothing unless the race has started. The move still happens when the FSM ignores the
	/// event, e.g. MANUAL_RESET while in Crash.
	/// </summary>
	public void Reset(bool isCrash) {
		if (GameStaticData.myRaceManager.raceState != RaceState.Started) {
			return;
		}
		fsm.processEvent((isCrash ? MotorFSM.Event.AUTO_RESET : MotorFSM.Event.MANUAL_RESET));
		needReset = true;
		
		// Toggles renderers every 0.1 s until DisableResetState cancels it.
		InvokeRepeating("ResetBlink", 0f, 0.1f);
		
		if (isPlayer) {
			EnableResetSprint();
			if (isCrash) {
				PlayExeMessage.instance.RecoverDamage();
			}
		}
	}
	
	private float lastDistance = -1f;
	/// <summary>
	/// RacerDistance is the distance left, so the bike counts as riding the wrong way when it grew
	/// by more than 0.7 since the last check. For example, going from 119.0 to 120.0 gives
	/// 119 − 120 = -1 &lt; -0.7, which counts. A lastDistance of -1 means no sample has been
	/// taken yet.
	/// </summary>
	private void CheckWrongWay() {
		// The teleport changes RacerDistance, so during a reset the sample is refreshed without
		// judging direction.
		if (isResetState) {
			lastDistance = rr.RacerDetail.RacerDistance;
			isWrongWay = false;
			return;
		}
		
		if (rr.IsRacerStarted && !rr.IsRacerFinished) {
			if (lastDistance < 0f) {
				lastDistance = rr.RacerDetail.RacerDistance;
				return;
			}
			if ((lastDistance - rr.RacerDetail.RacerDistance) < -0.7f) {
				isWrongWay = true;
			} else {
				isWrongWay = false;
			}
			lastDistance = rr.RacerDetail.RacerDistance;
		}
	}
			
	/// <summary>
	/// Runs one second after a reset move and from OnDisable; it forces every renderer on because
	/// blinking may have stopped with them off.
	/// </summary>
	private void DisableResetState() {
		isResetState = false;
		CancelInvoke("ResetBlink");
		SetToLayer(originLayer);
		if (renderers == null) {
			return;
		}
		for (int i = 0; i < renderers.Length; i++) {
			if (renderers[i] != null) {
				renderers[i].enabled = true;
			}
		}
	}
	
	/// <summary>
	/// All renderers take the inverse of the first one's state, so they stay in step: if
	/// renderers[0] is on, all turn off.
	/// </summary>
	private void ResetBlink() {
		if (GameStaticData.pauseController.activatePause) {
			return;
		}
		if (renderers == null || renderers.Length == 0) {
			renderers = GetComponentsInChildren<Renderer>();
		}
		bool newValue = !renderers[0].enabled;
		for (int i = 0; i < renderers.Length; i++) {
			if (renderers[i] != null) {
				renderers[i].enabled = newValue;
			}
		}
	}
	
	/// <summary>
	/// The LayerMask converts to an int and is assigned as a layer index, so callers pass
	/// NameToLayer results, not bit masks; the root and all descendants change.
	/// </summary>
	public void SetToLayer(LayerMask layer) {
		// set next layer
		Transform[] transforms = GetComponentsInChildren<Transform>();
		for (int i = 0; i < transforms.Length; i++) {
			transforms[i].gameObject.layer = layer;
		}
	}
	
	private void GetWaypoints() {
		Race_Manager m_rm = GameStaticData.raceManager;
		
		GameObject distanceTransformContainer = m_rm.DistanceTransformContainer;
		Transform[] myDP = distanceTransformContainer.GetComponentsInChildren<Transform>();
		waypoints = new ArrayList();
		
		// GetComponentsInChildren includes the container's own transform at index 0, which is why
		// the loop starts at 1.
		for (int i=1; i<myDP.Length; i++) {
			waypoints.Add(myDP[i].gameObject);
		}
	}
	
	/// <summary>
	/// The FSM ignores CRASH in Stand and Fly, so a call in those states changes nothing.
	/// </summary>
	public void Crash() {
		if (isCrash) {
			return;
		}
		fsm.processEvent(MotorFSM.Event.CRASH);
	}
	
	/// <summary>
	/// Scheduled 2 s after a crash; AUTO_RESET moves Crash to Stand, and renderers are re-collected
	/// after Reborn so blinking uses the children present then.
	/// </summary>
	private void ResetAfterTime() {
		Reset(true);
		playerSkin.Reborn();
		renderers = GetComponentsInChildren<Renderer>();
	}
	
	/// <summary>
	/// waypoints must be non-empty. The goal is flattened to the bike's height so only horizontal
	/// distance counts; within 25 units the index advances.
	/// </summary>
	private void CheckWayPoint() {
		Transform goalNode = ((GameObject)waypoints[currentWaypoint]).transform;
		
		Vector3 goalRelativePosition = transform.InverseTransformPoint(
			goalNode.position.x, 
			transform.position.y, 
			goalNode.position.z
		);
		
		if (goalRelativePosition.magnitude < 25f) {
			currentWaypoint ++;
			if (currentWaypoint >= waypoints.Count) {
				currentWaypoint = 0;
			}
		}
	}
	
	/// <summary>
	/// Picks the nearest collider within radius, skipping this bike's own hierarchy, and sets the
	/// attack side from its local x, where negative means left. Distances are measured to collider
	/// transform positions, and the start value 100 ignores targets beyond 100 even with a larger
	/// radius. With no target the side is random.
	/// </summary>
	private void OnAttackEnter(Object obj) {
		Collider[] colliders = Physics.OverlapSphere(transform.position, attackSetting.radius, attackSetting.attackLayer);
		float distance = 100f;
		Collider closestCollider = null;
		if (colliders.Length > 0) {
			for (int i = 0; i < colliders.Length; i++) {
				if (colliders[i].transform.root.gameObject.Equals(this.gameObject)) {
					continue;
				}
				float curDistance = Vector3.Distance(transform.position, colliders[i].gameObject.transform.position);
				if (curDistance < distance) {
					distance = curDistance;
					closestCollider = colliders[i];
				}
			}
		}
		if (closestCollider != null) {
			Vector3 goalRelativePosition = transform.InverseTransformPoint(
				closestCollider.transform.position.x, 
				transform.position.y, 
				closestCollider.transform.position.z
			);
			if (goalRelativePosition.x < 0f) {
				playerSkin.attackLeft = true;
			} else {
				playerSkin.attackLeft = false;
			}
		} else {
			playerSkin.attackLeft = Random.value < .5f ? true : false;
		}

		if (isPlayer) {
			SoundManager.instance.PlayKnockedVoices();
		}
		
		playerSkin.PlayAnimation(MotorFSM.State.Attack);
	}
	
	/// <summary>
	/// Hides the weapon on the side chosen in OnAttackEnter.
	/// </summary>
	private void OnAttackLeave(Object obj) {
		Debug.Log("attack leave");
		playerSkin.player.ShowWeapon(false, playerSkin.attackLeft);
		return;
	}
	
	/// <summary>
	/// Moves the bike to MotorResetTempLayer until DisableResetState restores it. Eliminate calls
	/// this directly, so SetCurrentState forces Crash without transition events. Eliminated AI
	/// bikes are deactivated after 2 s while eliminated players stay crashed; otherwise a reset
	/// follows in 2 s.
	/// </summary>
	private void OnCrashEnter(Object obj) {
		SetToLayer(LayerMask.NameToLayer("MotorResetTempLayer"));
		playerSkin.Crash();
		if (isEliminated) {
			fsm.SetCurrentState(MotorFSM.State.Crash);
			if (!isPlayer) {
				CancelInvoke("ResetAfterTime");
				Invoke("DisableAfterTime", 2f);
			}
		} else {
			Invoke("ResetAfterTime", 2f);
		}
	}
	
	private void OnCrashLeave(Object obj) {
		return;
	}
	
	private void OnDriveEnter(Object obj) {
		playerSkin.PlayAnimation(MotorFSM.State.Drive);
	}
	
	private void OnDriveLeave(Object obj) {
	}
	
	private void OnDriveHighSpeedEnter(Object obj) {
		playerSkin.PlayAnimation(MotorFSM.State.Drive_HighSpeed);
	}
	
	private void OnDriveHighSpeedLeave(Object obj) {
	}
	
	private void OnFlyEnter(Object obj) {
		playerSkin.PlayAnimation(MotorFSM.State.Fly);
	}
	
	private void OnFlyLeave(Object obj) {
	}
	
	private void OnHurtEnter(Object obj) {
		playerSkin.PlayAnimation(MotorFSM.State.Hurt);
		Vector3 force;
		// When hurtLeft, rotating forward +90° about world Y pushes toward the bike's right;
		// otherwise toward its left.
		if (playerSkin.hurtLeft) {
			force = Quaternion.Euler(0f, 90f, 0f) * transform.forward * 10000f;
		} else {
			force = Quaternion.Euler(0f, -90f, 0f) * transform.forward * 10000f;
		}
		rigidbody.AddForce(force);
		return;
	}
	
	private void OnHurtLeave(Object obj) {
		return;
	}
	
	private void OnStandEnter(Object obj) {
		playerSkin.PlayAnimation(MotorFSM.State.Stand);
	}
	
	private void OnStandLeave(Object obj) {
		return;
	}
	
	private void OnWeedoutEnter(Object obj) {
		return;
	}
	
	private void StopForceShift() {
		forceNitro = false;
	}
	
	/// <summary>
	/// Only acts when the selected prop enables it; lasts revivalSprintTime seconds.
	/// </summary>
	public void EnableResetSprint() {
		if (GameData.selectedProp.isRevivalSprint) {
			resetSprintEffect.SetActive(true);
			isResetSprint = true;
			Invoke("DisableResetSprint", GameData.selectedProp.revivalSprintTime);
		}
	}
	
	private void DisableResetSprint() {
		resetSprintEffect.SetActive(false);
		isResetSprint = false;
	}
	
	public void EnableStartSprint() {
		if (GameData.selectedProp.isStartSprint) {
			startSprintEffect.SetActive(true);
			isStartSprint = true;
			Invoke("DisableStartSprint", GameData.selectedProp.startSprintTime);
		}
	}
	
	private void DisableStartSprint() {
		startSprintEffect.SetActive(false);
		isStartSprint = false;
	}
	
	public void BreakShield() {
		isShield = false;
		shieldEffect.SetActive(false);
	}
	
	/// <summary>
	/// Editor-time wiring; playerSkin becomes the first found skin whose hierarchy root is this
	/// object, and stays unchanged if none matches.
	/// </summary>
	private void OnValidate() {
		rr = GetComponent<Racer_Register>();
		control = GetComponent<MotorControl>();
		MotorPlayerSkinController[] skins = FindObjectsOfType<MotorPlayerSkinController>();
		foreach (MotorPlayerSkinController skin in skins) {
			if (skin.transform.root.gameObject == this.gameObject) {
				playerSkin = skin;
				break;
			}
		}
	}
	
	/// <summary>
	/// Cancels a pending ResetAfterTime so an eliminated bike is not revived.
	/// </summary>
	public void Eliminate() {
		isEliminated = true;
		CancelInvoke("ResetAfterTime");
		OnCrashEnter(null);
	}
	
	private void DisableAfterTime() {
		gameObject.SetActive(false);
		playerSkin.player.gameObject.SetActive(false);
		GetComponent<MinimapTag>().tagInstance.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Orders by ascending RacerStanding for use as a sort comparison; a null argument logs an
	/// error and returns -1.
	/// </summary>
	public static int Compare(MotorInput x, MotorInput y) {
		if (x == null || y == null) {
			Debug.LogError("can not compare null");
			return -1;
		}
		if (x.rr.RacerStanding > y.rr.RacerStanding) {
			return 1;
		} else if (x.rr.RacerStanding == y.rr.RacerStanding) {
			return 0;
		} else {
			return -1;
		}
	}
}
