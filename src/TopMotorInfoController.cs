/*
 * Shows the grade icon and name of the motor currently picked in MotorShowController. It refreshes
 * only when showIndex changes and spawns changeEffect at the icon on each refresh. showIndex
 * starts at -1 and Start calls Update, so the first motor is shown immediately.
 */
using UnityEngine;

public class TopMotorInfoController : MonoBehaviour {

    public MotorShowController showController;

    public UISprite iconSprite;

    public UILabel nameLabel;

    public GameObject changeEffect;

    private int showIndex = -1;

    private MotorData motorData;

    void Start()
    {
        Update();
    }

    void Update()
    {
        if (showIndex != showController.showIndex)
        {
            showIndex = showController.showIndex;
            motorData = showController.Motors[showIndex].GetComponent<MotorData>();
            ShowIcon(motorData.motorGrade);
            ShowName(motorData.motorName);
            ShowEffect();
        }
    }

    /// <summary>
    /// Grades 0 to 4 map to the suffixes D, C, B, A and S, and any other value falls back to D;
    /// grade 3 gives Icon_Motor_Grade_A.
    /// </summary>
    private void ShowIcon(int grade)
    {
        string iconName = "Icon_Motor_Grade_";
        switch (grade)
        {
            case 0:
                iconName = iconName + "D";
                break;
            case 1:
                iconName = iconName + "C";
                break;
            case 2:
                iconName = iconName + "B";
                break;
            case 3:
                iconName = iconName + "A";
                break;
            case 4:
                iconName = iconName + "S";
                break;
            default:
                iconName = iconName + "D";
                break;
        }
        iconSprite.spriteName = iconName;
    }

    private void ShowName(string name)
    {
        nameLabel.text = name;
    }

    private void ShowEffect()
    {
        // The effect is spawned at the icon's position, rotated -90 degrees about Z.
        Instantiate(changeEffect, iconSprite.gameObject.transform.position, Quaternion.Euler(0, 0, -90));
    }
}
