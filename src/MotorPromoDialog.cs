/*
 * Fills the promo dialog for the static motorData, which other code sets before enabling the
 * dialog. OnEnable turns on the preview camera and fills the cost from handselCost, the grade
 * icon, the name, the original price and the promo price; OnDisable turns the camera off. Start
 * hides the camera and then calls OnEnable, so with a null motorData the camera stays off.
 */
using UnityEngine;

public class MotorPromoDialog : MonoBehaviour {
    public static  MotorData motorData;

    public GameObject motorPromoCamera;
    public UISprite gradeIcon;
    public UILabel nameLabel;
    public GameObject[] costIcons;
    public UILabel costLabel;
    public UILabel originLabel;
    public UILabel nowLabel;
    public UILabel payCountLabel;
	// Use this for initialization
	void Start () {
       
        motorPromoCamera.SetActive(false);
        OnEnable();
	}

    void OnEnable()
    {
        if (motorData != null)
        {
            motorPromoCamera.SetActive(true);
            motorData.handselCost.UpdateIcon(costIcons);
            motorData.handselCost.UpdateLabel(costLabel);
            ShowIcon(motorData.motorGrade);
            nameLabel.text = motorData.motorName;
            switch (motorData.unLockCost.type)
            {
                case CostType.Gold:
                    // A gold price is converted back to Yuan by dividing by CostInfo.DiamondToGold
                    // and then by CostInfo.YuanToDiamond.
                    this.originLabel.text = "原价" + motorData.unLockCost.value / CostInfo.DiamondToGold / CostInfo.YuanToDiamond + "元，";
                    break;
                case CostType.Diamond:
                    this.originLabel.text = "原价" + motorData.unLockCost.value / CostInfo.YuanToDiamond + "元，";
                    break;
                case CostType.Yuan:
                    // A price already in Yuan gets no original-price text.
                    this.originLabel.text = string.Empty;
                    break;
                // Any other cost type leaves the label as it was.
                default:
                    break;
            }

            // The promo price and the message-fee text both come from promoCost.value.
            this.nowLabel.text = "仅需" + motorData.promoCost.value + "元";
            this.payCountLabel.text = "您将发送一条短信，信息费" + motorData.promoCost.value + "元(不含通信费)。客服电话:4000000000";
        }
    }

    /// <summary>
    /// Turns the preview camera off when the dialog closes.
    /// </summary>
    void OnDisable()
    {
        motorPromoCamera.SetActive(false);
    }

    void ShowIcon(int grade)
    {
        string iconName = "Icon_Motor_Grade_";
        // Grades 0 to 4 map to the suffixes D, C, B, A and S, and any other grade falls back to D.
        // For example, grade 3 gives "Icon_Motor_Grade_A".
        switch (grade)
        {
            case 0:
                iconName += "D";
                break;
            case 1:
                iconName += "C";
                break;
            case 2:
                iconName += "B";
                break;
            case 3:
                iconName += "A";
                break;
            case 4:
                iconName += "S";
                break;
            default:
                iconName += "D";
                break;
        }
        gradeIcon.spriteName = iconName;

    }
}
