/*
 * Lights one progress pip per grade for one unit type of the motor being shown, and redraws only
 * when the grade changes. The unit is looked up again whenever MotorShowController's showIndex
 * changes.
 */
using UnityEngine;

public class UpdateUnitProgressBar : MonoBehaviour {

    public MotorUnitType type;

    public GameObject[] progressIns;

    public MotorShowController showController;

    private int showIndex = -1;

    private MotorData motorData;
    private MotorUnit motorUnit;

    /// <summary>
    /// -1 makes the first Update always draw.
    /// </summary>
    private int grade = -1; 

    void Start()
    {
        Update();
    }

    void Update()
    {
        UpdateCurrentMotor();
        if (grade != motorUnit.unitGrade)
        {
            grade = motorUnit.unitGrade;
            ShowGrade(grade);
        }
    }

    private void UpdateCurrentMotor()
    {
        if (showIndex != showController.showIndex)
        {
            showIndex = showController.showIndex;
            motorData = showController.GetMotorData(showIndex);
            for (int i = 0; i < motorData.motorUnits.Length; i++)
            {
                if (motorData.motorUnits[i].type == type)
                {
                    motorUnit = motorData.motorUnits[i];
                }
            }
        }
    }

    /// <summary>
    /// Pips below the grade index are on and the rest are off. Grade 3 lights pips 0 to 2, grade 0
    /// lights none, and a grade past the array length lights them all.
    /// </summary>
    private void ShowGrade(int grade)
    {
        for (int i = 0; i < progressIns.Length; i++)
        {
            if (i < grade)
            {
                progressIns[i].SetActive(true);
            }
            else
            {
                progressIns[i].SetActive(false);
            }
        }
    }
}
