/*
 * Keeps the top bar's gold, diamond and star counters in step with GameData, and hides the bar
 * while the menu shows the motor view. Update changes layout only when the view changes, which
 * isShowInMotorView tracks. It then compares each cached count with GameData. Gold and diamond
 * changes are animated with an iTween value tween that calls UpdateGoldText or UpdateDiamondText
 * by name. Star changes are written straight to the label.
 */
using UnityEngine;

public class TopBoardController : MonoBehaviour {

    public MenuRootController rootController;

    public GameObject gold;
    public UILabel goldLabel;
    public GameObject diamond;
    public UILabel diamondLabel;
    public GameObject star;
    public UILabel starLabel;

    public GameObject backGround;

    /// <summary>
    /// -1 makes the first Update treat any non-negative count as a change, so the first gold and
    /// diamond tweens count up from -1.
    /// </summary>
    private int goldCount = -1; 
    private int diamondCount = -1;
    private int starCount = -1; 

    private bool isShowInMotorView;

    private float goldTime;
    private float diamondTime;


    void Start()
    {
        isShowInMotorView = false;
        // Runs the same view and count checks once at start-up.
        Update();
    }
	
    void Update()
    {
        if (rootController.currentType() == MenuType.MOTOR_VIEW && !isShowInMotorView)
        {
            ShowInMotorView();
        }
        if (rootController.currentType() != MenuType.MOTOR_VIEW && isShowInMotorView)
        {
            ShowNormal();
        }
        UpdateGold();
        UpdateDiamond();
        UpdateStar();
	}

    private void ShowInMotorView()
    {
        isShowInMotorView = true;
        gold.SetActive(false);
        diamond.SetActive(false);
        star.SetActive(false);
        backGround.SetActive(false);
    }

    private void ShowNormal()
    {
        isShowInMotorView = false;
        gold.SetActive(true);
        diamond.SetActive(true);
        star.SetActive(true);
        backGround.SetActive(true);
    }

    private void UpdateGold()
    {
        if (goldCount != GameData.goldCount)
        {
            // ignoretimescale keeps the tween running while time is scaled or paused. The cache is
            // set to the target at once, so a later change starts a new tween from this target.
            iTween.ValueTo(gameObject, iTween.Hash("from", goldCount, "to", GameData.goldCount, "onupdate", "UpdateGoldText", "ignoretimescale", true));
            goldCount = GameData.goldCount;
        }
    }

    /// <summary>
    /// Public because iTween calls it by name through onupdate; value is the current tweened
    /// amount.
    /// </summary>
    public void UpdateGoldText(int value)
    {
        goldLabel.text = value + string.Empty;
    }

    private void UpdateDiamond()
    {
        if (diamondCount != GameData.diamondCount)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", diamondCount, "to", GameData.diamondCount, "onupdate", "UpdateDiamondText", "ignoretimescale", true));
            diamondCount = GameData.diamondCount;
        }
    }

    public void UpdateDiamondText(int value)
    {
        diamondLabel.text = value + string.Empty;
    }

    private void UpdateStar()
    {
        if (starCount != GameData.allStarCount)
        {
            starCount = GameData.allStarCount;
            starLabel.text = starCount + string.Empty;
        }
    }
}
