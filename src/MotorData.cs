/*
 * MotorSaveData is a plain holder for one motor's saved state. MotorData is a component on each
 * motor model that copies that state from GameData.motorDatas[motorIndex] on Start, OnEnable and
 * every Update, while its name, grade and prices come from the inspector. The remaining-upgrade
 * helpers compare each unit's unitGrade with the last index of its unitGradeInfos. updateAllUnits
 * raises every unit to that maximum in GameData and saves it with CommonUtil.SetDataInt.
 */
using UnityEngine;

public class MotorSaveData
{
    public MotorUnit[] motorUnits;
    public bool isLock;
    public bool isHired;

    public int hiredTimes;

    public bool isHandsel;

}
public class MotorData : MonoBehaviour{

    public int motorIndex;
    public MotorType motorType;
    public string motorName;
    public int motorGrade;


    public MotorUnit[] motorUnits;

    

    public bool isLock;

    public CostInfo unLockCost;
    
    public bool isHired;
    public CostInfo hiredCost;
    public int hiredTimes;

    public CostInfo allUpdateCost;

    public bool isHandsel = false;
    public CostInfo handselCost;
    public CostInfo promoCost;

    [HideInInspector]
    public float CurrentEngineValue;
    [HideInInspector]
    public float CurrentBrakeValue;
    [HideInInspector]
    public float CurrentNitrogenValue;
    [HideInInspector]
    public float CurrentTireValue;
    [HideInInspector]
    public float CurrentMissRate;

	// Use this for initialization
	void Start () {
        Update();
	}

    void OnEnable()
    {
        Update();
    }

    // Update is called once per frame
    void Update() {
        this.isLock = GameData.motorDatas[motorIndex].isLock;
        // Unit i is read from GameData for each local unit, so the saved entry needs at least as
        // many units as motorUnits.
        for (int i = 0; i < this.motorUnits.Length; i++)
        {
            this.motorUnits[i].unitGrade = GameData.motorDatas[motorIndex].motorUnits[i].unitGrade;
        }
        this.hiredTimes = GameData.motorDatas[motorIndex].hiredTimes;
        // Once the count reaches 0, the hire is cleared in GameData and the flag is saved under
        // the key "Motor" + motorIndex + "Hired".
        if (this.hiredTimes <= 0 && GameData.motorDatas[motorIndex].isHired)
        {
            GameData.motorDatas[motorIndex].isHired = false;
            CommonUtil.SetDataBool("Motor" + motorIndex + "Hired", false);
        }
        this.isHired = GameData.motorDatas[motorIndex].isHired;
        this.isHandsel = GameData.motorDatas[motorIndex].isHandsel;
        
	}

    public bool isAllUpdate()
    {
        // For a Lottery unlock cost, every unit is first set to its top grade, both locally and in
        // GameData, so the check below returns true. This path does not save through CommonUtil.
        if (this.unLockCost.type == CostType.Lottery)
        {
            for (int i = 0; i < this.motorUnits.Length; i++)
            {
                this.motorUnits[i].unitGrade = GameData.motorDatas[motorIndex].motorUnits[i].unitGrade = motorUnits[i].unitGradeInfos.Length - 1;
            }
        }
        return remainUpdateCount() == 0;

    }

    public int remainUpdateCount()
    {
        int remain = 0;
        for (int i = 0; i < motorUnits.Length; i++)
        {
            // Example: a unit with 5 grade infos at grade 2 has 5 - 1 - 2 = 2 steps left.
            remain += (motorUnits[i].unitGradeInfos.Length - 1 - motorUnits[i].unitGrade);
        }
        return remain;
    }

    public int remainUpdateGold()
    {
        int remainGold = 0;
        for (int i = 0; i < motorUnits.Length; i++)
        {
            for(int j = 0;j < motorUnits[i].unitGradeInfos.Length;j ++)
            {
                // Only grades above the current one are counted; a unit at grade 2 of 5 adds the
                // buyCost of grades 3 and 4.
                if (j > this.motorUnits[i].unitGrade)
                {
                    remainGold += motorUnits[i].unitGradeInfos[j].buyCost.value;
                }
            }
        }
        return remainGold;
    }
    public void updateAllUnits()
    {
        for (int i = 0; i < motorUnits.Length; i++)
        {
            // Reports the grade steps gained, as remainUpdateCount counts them per unit.
            MissionDataCollector.CollectUpdateMotor(this.motorUnits[i].unitGradeInfos.Length - 1 - GameData.motorDatas[motorIndex].motorUnits[i].unitGrade);
            // Only GameData is raised here; the local unitGrade catches up on the next Update.
            GameData.motorDatas[motorIndex].motorUnits[i].unitGrade = this.motorUnits[i].unitGradeInfos.Length - 1;

            CommonUtil.SetDataInt("Motor" + motorIndex + "Unit" + i, GameData.motorDatas[motorIndex].motorUnits[i].unitGrade);
        }
    }
}
