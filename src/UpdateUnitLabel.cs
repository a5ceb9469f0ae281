/*
 * Shows the current value and next-grade value of one unit type of the motor being shown, with an
 * arrow between them. The unit is looked up again only when MotorShowController's showIndex
 * changes. Each label is rewritten only when its cached float differs. At the top grade the next
 * value and the arrow are hidden.
 */
using UnityEngine;

public class UpdateUnitLabel : MonoBehaviour {

    public MotorUnitType type;

    public UILabel beforeLabel;
    private float beforeValue;

    public UILabel afterLabel;
    private float afterValue;

    public GameObject arrow;

    public MotorShowController showController;

    private int showIndex = -1;

    private MotorData motorData;
    private MotorUnit motorUnit;

    void Start()
    {
        Update();
    }

    void Update()
    {
        UpdateCurrentMotor();
        // The current value is clamped to the last entry when the grade runs past the array; grade
        // 5 with 5 entries shows entry 4.
        if (motorUnit.unitGrade < motorUnit.unitGradeInfos.Length)
        {
            if (beforeValue != motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue)
            {
                beforeValue = motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue;
                beforeLabel.text = beforeValue + string.Empty;
            }
        }
        else if(motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length)
        {
            if (beforeValue != motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue)
            {
                beforeValue = motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue;
                beforeLabel.text = beforeValue + string.Empty;
            }
        }
        
        // The next value needs a grade+1 entry; with 5 entries only grades 0 to 3 show the label
        // and arrow.
        if (motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1)
        {
            if (!afterLabel.gameObject.activeInHierarchy)
            {
                afterLabel.gameObject.SetActive(true);
            }
            if (!arrow.activeInHierarchy)
            {
                arrow.SetActive(true);
            }
            if (afterValue != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue)
            {
                afterValue = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue;
                afterLabel.text = afterValue + string.Empty;
            }
        }
        else
        {
            if (afterLabel.gameObject.activeInHierarchy)
            {
                afterLabel.gameObject.SetActive(false);
            }
            if (arrow.activeInHierarchy)
            {
                arrow.SetActive(false);
            }
        }
    }

    private void UpdateCurrentMotor()
    {
        if (showIndex != showController.showIndex)
        {
            showIndex = showController.showIndex;
            motorData = showController.GetMotorData(showIndex);
            // If several units share the type, the last match wins; if none matches, motorUnit
            // stays unchanged.
            for (int i = 0; i < motorData.motorUnits.Length; i++)
            {
                if (motorData.motorUnits[i].type == type)
                {
                    motorUnit = motorData.motorUnits[i];
                }
            }
        }
    }
}
