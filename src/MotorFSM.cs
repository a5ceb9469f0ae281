/// <summary>
/// Tracks one bike's state among eight states, starting in Stand, and turns events into
/// transitions. processEvent switches on the current state. For an event listed there, it raises
/// the old state's Leave event, copies the old state into _lastState, sets the new state, then
/// raises the new state's Enter event, passing the same obj to both handlers. An event not listed
/// for the current state is ignored with no change and no callbacks. SetCurrentState sets the state
/// directly with no callbacks, and _backState is only stored and returned.
/// </summary>
public class MotorFSM {
	/// <summary>
	/// Attack has value 0, so it is also the default of any unassigned State field, such as
	/// _backState.
	/// </summary>
	public enum State {
		Attack,
		Crash,
		Drive,
		Drive_HighSpeed,
		Fly,
		Hurt,
		Stand,
		Weedout,
	};
	/// <summary>
	/// An event only acts in states whose case in processEvent tests for it; for example STOP only
	/// works from Drive and SPEED_DOWN only from Drive_HighSpeed.
	/// </summary>
	public enum Event {
		ARRIVE_HIGH_SPEED,
		ATTACK,
		AUTO_RESET,
		CRASH,
		END_ATTACK,
		END_FLY,
		END_HURT,
		HURT,
		MANUAL_RESET,
		SPEED_DOWN,
		START_DRIVE,
		START_FLY,
		STOP,
		WEEDOUT,
	};
	
	public delegate void _OnAttackEnter(UnityEngine.Object obj);
	public delegate void _OnAttackLeave(UnityEngine.Object obj);
	public delegate void _OnCrashEnter(UnityEngine.Object obj);
	public delegate void _OnCrashLeave(UnityEngine.Object obj);
	public delegate void _OnDriveEnter(UnityEngine.Object obj);
	public delegate void _OnDriveHighSpeedEnter(UnityEngine.Object obj);
	public delegate void _OnDriveHighSpeedLeave(UnityEngine.Object obj);
	public delegate void _OnDriveLeave(UnityEngine.Object obj);
	public delegate void _OnFlyEnter(UnityEngine.Object obj);
	public delegate void _OnFlyLeave(UnityEngine.Object obj);
	public delegate void _OnHurtEnter(UnityEngine.Object obj);
	public delegate void _OnHurtLeave(UnityEngine.Object obj);
	public delegate void _OnStandEnter(UnityEngine.Object obj);
	public delegate void _OnStandLeave(UnityEngine.Object obj);
	/// <summary>
	/// Weedout has only an enter delegate because processEvent never leaves that state.
	/// </summary>
	public delegate void _OnWeedoutEnter(UnityEngine.Object obj);
	
	/// <summary>
	/// Handlers run synchronously inside processEvent. A Leave handler runs before _currentState
	/// changes and an Enter handler runs after, so currentState() reads the old state in Leave and
	/// the new one in Enter, and a processEvent call made from an Enter handler acts on the new
	/// state.
	/// </summary>
	public event _OnAttackEnter OnAttackEnter;
	public event _OnAttackLeave OnAttackLeave;
	public event _OnCrashEnter OnCrashEnter;
	public event _OnCrashLeave OnCrashLeave;
	public event _OnDriveEnter OnDriveEnter;
	public event _OnDriveHighSpeedEnter OnDriveHighSpeedEnter;
	public event _OnDriveHighSpeedLeave OnDriveHighSpeedLeave;
	public event _OnDriveLeave OnDriveLeave;
	public event _OnFlyEnter OnFlyEnter;
	public event _OnFlyLeave OnFlyLeave;
	public event _OnHurtEnter OnHurtEnter;
	public event _OnHurtLeave OnHurtLeave;
	public event _OnStandEnter OnStandEnter;
	public event _OnStandLeave OnStandLeave;
	public event _OnWeedoutEnter OnWeedoutEnter;
	
	/// <summary>
	/// For each defined member this gives the same text as ToString(); an out-of-range value such
	/// as (State)99 gives "Unknown" rather than "99".
	/// </summary>
	public string stateName(State state) {
		switch (state) {
			case State.Attack:
				return "Attack";
			case State.Crash:
				return "Crash";
			case State.Drive:
				return "Drive";
			case State.Drive_HighSpeed:
				return "Drive_HighSpeed";
			case State.Fly:
				return "Fly";
			case State.Hurt:
				return "Hurt";
			case State.Stand:
				return "Stand";
			case State.Weedout:
				return "Weedout";
			default:
				return "Unknown";
		}
	}
	
	private State _currentState;
	/// <summary>
	/// The state left by the latest processEvent transition; it equals Stand until the first one,
	/// and SetCurrentState does not update it.
	/// </summary>
	private State _lastState;
	/// <summary>
	/// No transition reads or writes this; until setBackState is called it holds Attack, the enum's
	/// zero value.
	/// </summary>
	private State _backState;
	
	/// <summary>
	/// The initial Stand is set without raising OnStandEnter, since no handler can be attached
	/// before construction ends.
	/// </summary>
	public MotorFSM() {
		_currentState = State.Stand;
		_lastState = _currentState;
	}

	public State currentState() {
		return _currentState;
	}
	
	/// <summary>
	/// Skips the Leave and Enter events and leaves _lastState unchanged, so listeners never see
	/// this change.
	/// </summary>
	public void SetCurrentState(State state) {
		_currentState = state;
	}

	public State lastState() {
		return _lastState;
	}
 
	public State getBackState() {
		return _backState;
	}
	
	/// <summary>
	/// Returns the stored value, so the call can be used inside an expression.
	/// </summary>
	public State setBackState(State stat) {
		_backState = stat;
		
		return stat;
	}
	
	/// <summary>
	/// obj defaults to null and is passed unchanged to both the Leave and the Enter handler. In
	/// every branch _lastState is written before _currentState so that it captures the state being
	/// left.
	/// </summary>
	public void processEvent(Event events, UnityEngine.Object obj = null) {
		switch (_currentState) {
			// From Attack, END_ATTACK always returns to Drive, even when the attack began in
			// Drive_HighSpeed.
			case State.Attack:
				if (events == Event.HURT) {
					if (OnAttackLeave != null) {
						OnAttackLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Hurt;
					if (OnHurtEnter != null) {
						OnHurtEnter(obj);
					}
				} else if (events == Event.CRASH) {
					if (OnAttackLeave != null) {
						OnAttackLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Crash;
					if (OnCrashEnter != null) {
						OnCrashEnter(obj);
					}
				} else if (events == Event.MANUAL_RESET) {
					if (OnAttackLeave != null) {
						OnAttackLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Stand;
					if (OnStandEnter != null) {
						OnStandEnter(obj);
					}
				} else if (events == Event.END_ATTACK) {
					if (OnAttackLeave != null) {
						OnAttackLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Drive;
					if (OnDriveEnter != null) {
						OnDriveEnter(obj);
					}
				}
				break;
			// Crash leaves only by WEEDOUT or AUTO_RESET; a MANUAL_RESET while crashed is ignored.
			case State.Crash:
				if (events == Event.WEEDOUT) {
					if (OnCrashLeave != null) {
						OnCrashLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Weedout;
					if (OnWeedoutEnter != null) {
						OnWeedoutEnter(obj);
					}
				} else if (events == Event.AUTO_RESET) {
					if (OnCrashLeave != null) {
						OnCrashLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Stand;
					if (OnStandEnter != null) {
						OnStandEnter(obj);
					}
				}
				break;
			// STOP and MANUAL_RESET both reach Stand with identical callbacks, so listeners cannot
			// tell them apart.
			case State.Drive:
				if (events == Event.ARRIVE_HIGH_SPEED) {
					if (OnDriveLeave != null) {
						OnDriveLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Drive_HighSpeed;
					if (OnDriveHighSpeedEnter != null) {
						OnDriveHighSpeedEnter(obj);
					}
				} else if (events == Event.HURT) {
					if (OnDriveLeave != null) {
						OnDriveLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Hurt;
					if (OnHurtEnter != null) {
						OnHurtEnter(obj);
					}
				} else if (events == Event.ATTACK) {
					if (OnDriveLeave != null) {
						OnDriveLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Attack;
					if (OnAttackEnter != null) {
						OnAttackEnter(obj);
					}
				} else if (events == Event.START_FLY) {
					if (OnDriveLeave != null) {
						OnDriveLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Fly;
					if (OnFlyEnter != null) {
						OnFlyEnter(obj);
					}
				} else if (events == Event.CRASH) {
					if (OnDriveLeave != null) {
						OnDriveLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Crash;
					if (OnCrashEnter != null) {
						OnCrashEnter(obj);
					}
				} else if (events == Event.MANUAL_RESET) {
					if (OnDriveLeave != null) {
						OnDriveLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Stand;
					if (OnStandEnter != null) {
						OnStandEnter(obj);
					}
				} else if (events == Event.STOP) {
					if (OnDriveLeave != null) {
						OnDriveLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Stand;
					if (OnStandEnter != null) {
						OnStandEnter(obj);
					}
				}
				break;
			// STOP is not handled here, so a bike at high speed must first get SPEED_DOWN back to
			// Drive before it can stop.
			case State.Drive_HighSpeed:
				if (events == Event.START_FLY) {
					if (OnDriveHighSpeedLeave != null) {
						OnDriveHighSpeedLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Fly;
					if (OnFlyEnter != null) {
						OnFlyEnter(obj);
					}
				} else if (events == Event.HURT) {
					if (OnDriveHighSpeedLeave != null) {
						OnDriveHighSpeedLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Hurt;
					if (OnHurtEnter != null) {
						OnHurtEnter(obj);
					}
				} else if (events == Event.CRASH) {
					if (OnDriveHighSpeedLeave != null) {
						OnDriveHighSpeedLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Crash;
					if (OnCrashEnter != null) {
						OnCrashEnter(obj);
					}
				} else if (events == Event.MANUAL_RESET) {
					if (OnDriveHighSpeedLeave != null) {
						OnDriveHighSpeedLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Stand;
					if (OnStandEnter != null) {
						OnStandEnter(obj);
					}
				} else if (events == Event.ATTACK) {
					if (OnDriveHighSpeedLeave != null) {
						OnDriveHighSpeedLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Attack;
					if (OnAttackEnter != null) {
						OnAttackEnter(obj);
					}
				} else if (events == Event.SPEED_DOWN) {
					if (OnDriveHighSpeedLeave != null) {
						OnDriveHighSpeedLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Drive;
					if (OnDriveEnter != null) {
						OnDriveEnter(obj);
					}
				}
				break;
			// While flying, HURT and CRASH are ignored; only END_FLY (to Drive) or MANUAL_RESET
			// leave.
			case State.Fly:
				if (events == Event.END_FLY) {
					if (OnFlyLeave != null) {
						OnFlyLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Drive;
					if (OnDriveEnter != null) {
						OnDriveEnter(obj);
					}
				} else if (events == Event.MANUAL_RESET) {
					if (OnFlyLeave != null) {
						OnFlyLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Stand;
					if (OnStandEnter != null) {
						OnStandEnter(obj);
					}
				}
				break;
			// END_HURT always returns to Drive, even when Hurt was entered from Drive_HighSpeed or
			// Attack.
			case State.Hurt:
				if (events == Event.END_HURT) {
					if (OnHurtLeave != null) {
						OnHurtLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Drive;
					if (OnDriveEnter != null) {
						OnDriveEnter(obj);
					}
				} else if (events == Event.CRASH) {
					if (OnHurtLeave != null) {
						OnHurtLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Crash;
					if (OnCrashEnter != null) {
						OnCrashEnter(obj);
					}
				} else if (events == Event.MANUAL_RESET) {
					if (OnHurtLeave != null) {
						OnHurtLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Stand;
					if (OnStandEnter != null) {
						OnStandEnter(obj);
					}
				}
				break;
			// Stand leaves only on START_DRIVE; HURT, CRASH and both resets are ignored here.
			case State.Stand:
				if (events == Event.START_DRIVE) {
					if (OnStandLeave != null) {
						OnStandLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Drive;
					if (OnDriveEnter != null) {
						OnDriveEnter(obj);
					}
				}
				break;
			// Weedout is terminal: every event, including both resets, is ignored.
			case State.Weedout:
				break;
		}
	}
}
