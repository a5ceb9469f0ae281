/*
 * A garage carousel in which only the motor at showIndex stays active. ShowNext and ShowPre slide
 * the current motor out and its wrapped neighbour in. ClosePre deactivates the motor that left and
 * must run before another slide is accepted. Every index change is persisted through
 * RecordSelectedMotor. Update follows the menu type, stopping rotation in MOTOR_VIEW and
 * restarting it elsewhere.
 */
using System;
using UnityEngine;

public class MotorShowController : MonoBehaviour {
	public MenuRootController menuController;
	public int showIndex;
	public GameObject[] Motors;
	public Vector3 leftPosition;
	public Vector3 rightPosition;
	public Vector3 centerPosition;
	public GameObject planeFrame;
	
	/// <summary>
	/// Blocks ShowNext and ShowPre until ClosePre clears it. ShowByIndex does not clear it.
	/// </summary>
	private bool isMoving = false;
	private bool isShowNext;
	
	void Start() {
		ShowByIndex(GameData.motorShowIndex);
	}
	
	public GameObject UpdateGlow;
	private MenuType currentType;
	
	
	void Update() {
		// Reacts only when the menu type changes, so rotation is not re-toggled every frame.
		if(menuController.currentType() != currentType) {
			currentType = menuController.currentType();
			if(currentType == MenuType.MOTOR_VIEW) {
				StopRotation();
			} else {
				ShowRotation();
			}
		}
	}
	
	public MotorData SelectedMotor() {
		return GetMotorData(showIndex);
	}
	
	public MotorData GetMotorData(int index) {
		// An out-of-range index returns null. Entries are expected to carry MotorData.
		if(index > Motors.Length - 1 || index < 0) {
			return null;
		}
		return Motors[index].GetComponent<MotorData>();
	}
	
	/// <summary>
	/// A "real index" is MotorData.motorIndex, not the position in Motors. The first match is
	/// returned, or null if none matches.
	/// </summary>
	public MotorData GetMotorDataByRealIndex(int index) {
		for(int i = 0; i < Motors.Length; i++) {
			if(GetMotorData(i) != null && GetMotorData(i).motorIndex == index) {
				return GetMotorData(i);
			}
		}
		return null;
	}
	
	public void ShowByRealIndex(int index) {
		// If nothing matches, nothing changes. If several match, the last one shown stays.
		for(int i = 0; i < Motors.Length; i++) {
			if(GetMotorData(i) != null && GetMotorData(i).motorIndex == index) {
				ShowByIndex(i);
			}
		}
	}
	
	public void ShowByIndex(int index) {
		showIndex = index;
		for(int i = 0; i < Motors.Length; i++) {
			if(i == index) {
				Motors[i].SetActive(true);
			} else {
				Motors[i].SetActive(false);
			}
			// Every motor's slide tween is stopped and it is recentred, so an interrupted slide
			// leaves no offset.
			Motors[i].GetComponent<TweenPosition>().enabled = false;
			Motors[i].transform.localPosition = Vector3.zero;
		}
		RecordSelectedMotor();
	}
	
	public void ShowNext() {
		if(isMoving) {
			return;
		}
		isMoving = true;
		isShowNext = true;
		MoveOutToLeft(Motors[showIndex]);
		// Wraps forward: with 4 motors, index 3 goes to 0.
		showIndex = showIndex >= Motors.Length - 1 ? 0 : showIndex + 1;
		MoveInFromRight(Motors[showIndex]);
		SoundManager.instance.PlayScorllView();
		RecordSelectedMotor();
	}
	
	public void ShowPre() {
		if(isMoving) {
			return;
		}
		isMoving = true;
		isShowNext = false;
		MoveOutToRight(Motors[showIndex]);
		// Wraps backward: with 4 motors, index 0 goes to 3.
		showIndex = showIndex <= 0 ? Motors.Length - 1 : showIndex - 1;
		MoveInFromLeft(Motors[showIndex]);
		SoundManager.instance.PlayScorllView();
		RecordSelectedMotor();
	}
	
	private void MoveOutToLeft(GameObject motor) {
		motor.GetComponent<TweenPosition>().from = centerPosition;
		motor.GetComponent<TweenPosition>().to = leftPosition;
		motor.GetComponent<TweenPosition>().ResetToBeginning();
		motor.GetComponent<TweenPosition>().PlayForward();
	}
	
	private void MoveInFromLeft(GameObject motor) {
		motor.SetActive(true);
		motor.transform.localEulerAngles = new Vector3(0, 0, 0);
		motor.GetComponent<TweenPosition>().from = leftPosition;
		motor.GetComponent<TweenPosition>().to = centerPosition;
		motor.GetComponent<TweenPosition>().ResetToBeginning();
		motor.GetComponent<TweenPosition>().PlayForward();
	}
	
	private void MoveOutToRight(GameObject motor) {
		motor.GetComponent<TweenPosition>().from = centerPosition;
		motor.GetComponent<TweenPosition>().to = rightPosition;
		motor.GetComponent<TweenPosition>().ResetToBeginning();
		motor.GetComponent<TweenPosition>().PlayForward();
	}
	
	private void MoveInFromRight(GameObject motor) {
		motor.SetActive(true);
		motor.transform.localEulerAngles = new Vector3(0, 0, 0);
		motor.GetComponent<TweenPosition>().from = rightPosition;
		motor.GetComponent<TweenPosition>().to = centerPosition;
		motor.GetComponent<TweenPosition>().ResetToBeginning();
		motor.GetComponent<TweenPosition>().PlayForward();
	}
	
	public void ClosePre() {
		// Finds the motor that slid out from the last direction. After ShowNext it is showIndex-1,
		// where 0 maps to the last motor. After ShowPre it is showIndex+1, where the last motor
		// maps to 0.
		int index = 0;
		if(isShowNext) {
			if(showIndex == 0) {
				index = Motors.Length - 1;
			} else {
				index = showIndex - 1;
			}
		} else {
			if(showIndex == Motors.Length - 1) {
				index = 0;
			} else {
				index = showIndex + 1;
			}
		}
		Motors[index].SetActive(false);
		isMoving = false;
	}
	
	public void ShowUpdateGlow() {
		// Spawns the glow at this object's x and z with y set to 0, with no parent.
		Instantiate(UpdateGlow, new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z),
			Quaternion.Euler(Vector3.zero));
	}
	
	private void RecordSelectedMotor() {
		GameData.motorShowIndex = showIndex;
		CommonUtil.SetDataInt("MotorShowIndex", GameData.motorShowIndex);
	}
	
	public void StopRotation() {
		// Affects only the motor at showIndex and the frame, so motors shown later keep whatever
		// rotation state they had.
		if(Motors[showIndex].GetComponent<RotationAnimation>().enabled) {
			Motors[showIndex].GetComponent<RotationAnimation>().enabled = false;
		}
		if(planeFrame.GetComponent<RotationAnimation>().enabled) {
			planeFrame.GetComponent<RotationAnimation>().enabled = false;
		}
	}
	
	public void ShowRotation() {
		if(!Motors[showIndex].GetComponent<RotationAnimation>().enabled) {
			Motors[showIndex].GetComponent<RotationAnimation>().enabled = true;
		}
		if(!planeFrame.GetComponent<RotationAnimation>().enabled) {
			planeFrame.GetComponent<RotationAnimation>().enabled = true;
		}
	}
	
	public void ShowMotorFront() {
		// Turns the motor and the frame to local y -50 over one second. Because timescale is
		// ignored, this also runs while the game is paused.
		iTween.RotateTo(Motors[showIndex], iTween.Hash("x", 0.0f, "y", -50.0f, "z", 0.0f, "islocal", true, "time",
			1f, "ignoretimescale", true));
		iTween.RotateTo(planeFrame, iTween.Hash("x", 0.0f, "y", -50.0f, "z", 0.0f, "islocal", true, "time",
			1f, "ignoretimescale", true));
	}
}

/// <summary>
/// One grade of a motor unit: its value and the cost to buy it.
/// </summary>
[Serializable]
public class MotorUnitGradeInfo {
	public float unitValue;
	public CostInfo buyCost;
}
	
/// <summary>
/// A motor unit's type, current grade and per-grade values and costs.
/// </summary>
[Serializable]
public class MotorUnit {
	public MotorUnitType type;
	public int unitGrade;
	public MotorUnitGradeInfo[] unitGradeInfos;
}	
