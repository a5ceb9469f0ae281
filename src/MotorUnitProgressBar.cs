/*
 * Animates two sliders for one motor unit type of the motor shown in MotorShowController. The
 * current bar eases toward the unit's present grade value. The update bar eases toward the next
 * grade and is shown only on the upgrade menu while a higher grade exists. Each frame it first
 * picks up a change of the shown motor, then moves each bar toward its target; Tire values map to
 * the bar through (value - 30) / 15, others through value / 1000.
 */
using UnityEngine;

public class MotorUnitProgressBar : MonoBehaviour
{
	public MotorUnitType type;
	public UISlider currentBar;
	public UISlider updateBar;
	
	public MotorShowController showController;
	public MenuRootController rootController;
	
	private MotorData motorData;
	private MotorUnit motorUnit;
	/// <summary>
	/// -1 makes the first UpdateCurrentMotor call load the motor data.
	/// </summary>
	private int showIndex = -1;
	
	// Use this for initialization
	void Start ()
	{
		// Runs one frame at once, so motorUnit is loaded and the bars start moving without waiting
		// for the next frame.
		Update();
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateCurrentMotor();
				
		if(motorUnit.unitGrade < motorUnit.unitGradeInfos.Length && currentBar.value != motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue)
		{
			// Each Lerp call closes 13% of the remaining gap, e.g. from 0 toward 1 the bar reads
			// 0.13, then about 0.243; a Tire value of 45 maps to (45 - 30) / 15 = 1.
			if(type == MotorUnitType.Tire)
				currentBar.value = Mathf.Lerp(currentBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue - 30) / 15, 0.13f);
			else
				currentBar.value = Mathf.Lerp(currentBar.value, motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue / 1000, 0.13f);
		}
		else if(motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length && currentBar.value != motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue)
		{
			// When the grade is past the table, the last entry is the target.
			if(type == MotorUnitType.Tire)
				currentBar.value = Mathf.Lerp(currentBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue - 30) / 15, 0.13f);
			else
				currentBar.value = Mathf.Lerp(currentBar.value, motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue / 1000, 0.13f);
		}
		
		// The grade + 1 index below must exist, hence the Length - 1 bound.
		if(rootController.currentType() == MenuType.MOTOR_UPDATE && motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1)
		{
			if(!updateBar.gameObject.activeInHierarchy)
				updateBar.gameObject.SetActive(true);
				
			if(updateBar.value != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue)
			{
				if(type == MotorUnitType.Tire)
					updateBar.value = Mathf.Lerp(updateBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue - 30) / 15, 0.13f);
				else
					updateBar.value = Mathf.Lerp(updateBar.value, motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue / 1000, 0.13f);
			}
		}
		else if(updateBar.gameObject.activeInHierarchy)
			updateBar.gameObject.SetActive(false);
			
	}
	
	private void UpdateCurrentMotor()
	{
		if(showIndex != showController.showIndex)
		{
			showIndex = showController.showIndex;
			motorData = showController.GetMotorData(showIndex);
			
			for(int i = 0; i < motorData.motorUnits.Length; i++)
			{
				// If several units share this type, the last one wins.
				if(motorData.motorUnits[i].type == type)
					motorUnit = motorData.motorUnits[i];
			}
		}
	}
}
