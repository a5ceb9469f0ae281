/*
 * Holds at most one diamond purchase that is waiting for enough diamonds. Each Add method clears
 * any earlier entry and stores the required amount, a kind flag and the object that knows how to
 * buy it. ExecuteNext checks the stored balance and, once it covers the amount, fills the confirm
 * dialog's labels, moves the menu to the matching screen and opens the dialog. DoDiamondBuy then
 * runs the stored object's buy method and clears the slot. CostInfo also clears the slot after a
 * successful diamond spend, and other scripts reach the single instance set in Awake.
 */
using UnityEngine;

public class DiamondBuyQueue : MonoBehaviour
{
	public static DiamondBuyQueue instance;
	
	public MotorShowController motorController;
	public SeasonShowController seasonController;
	public StoreBoardController storeController;
	
	public UILabel countLabel;
	public UILabel infoLabel;
	
	private BuyMotorButton buyMotor;
	private WeaponSelectController buyWeapon;
	private UnLockSeasonButton buySeason;
	private PropShowController buyProp;
	private BuyGoldButton buyGold;
	
	/// <summary>
	/// Only one of these flags is true at a time; the Add methods and RemoveAll keep it that way.
	/// </summary>
	private bool isBuyMotor = false;
	private bool isBuyMissile = false;
	private bool isBuyCactus = false;
	private bool isBuySeason = false;
	private bool isBuyGold = false;
	
	/// <summary>
	/// Zero means nothing is pending, which makes ExecuteNext do nothing.
	/// </summary>
	private int needDiamondCount = 0;
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void AddBuyMotor(int needCount, BuyMotorButton buyMotor)
	{
		// Clearing first drops any reference to a previously queued object, so an older purchase
		// cannot run later.
		RemoveAll();
		
		isBuyMotor = true;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyGold = false;
		needDiamondCount = needCount;
		this.buyMotor = buyMotor;
	}
	
	public void AddBuyMissile(int needCount, PropShowController buyProp)
	{
		RemoveAll();
		
		isBuyMotor = false;
		isBuyMissile = true;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyGold = false;
		needDiamondCount = needCount;
		this.buyProp = buyProp;
	}
	
	public void AddBuyCactus(int needCount, WeaponSelectController buyWeapon)
	{
		RemoveAll();
		
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = true;
		isBuySeason = false;
		isBuyGold = false;
		needDiamondCount = needCount;
		this.buyWeapon = buyWeapon;
	}
	
	public void AddBuySeason(int needCount, UnLockSeasonButton buySeason)
	{
		RemoveAll();
		
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = true;
		isBuyGold = false;
		needDiamondCount = needCount;
		this.buySeason = buySeason;
	}
	
	public void AddBuyGold(int needCount, BuyGoldButton buyGold)
	{
		RemoveAll();
		
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyGold = true;
		needDiamondCount = needCount;
		this.buyGold = buyGold;
	}
	
	public void RemoveAll()
	{	
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyGold = false;
		
		buyMotor = null;
		buyProp = null;
		buySeason = null;
		buyWeapon = null;
		buyGold = null;
		needDiamondCount = 0;
	}
	
	public void ExecuteNext()
	{
		if(needDiamondCount > 0)
		{
			GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 0);
			// If the balance is still short, the entry stays queued and no dialog appears.
			if(GameData.diamondCount >= needDiamondCount)
			{
				countLabel.text = needDiamondCount + string.Empty;
				
				if(isBuyMotor)
				{
					infoLabel.text = "购买赛车“" + motorController.SelectedMotor().motorName + "”？";
					MenuRootController.instance.BackMenu();
				}
				else if(isBuyMissile)
				{
					infoLabel.text = "购买道具“导弹”？";
					MenuRootController.instance.BackMenu();
				}
				else if(isBuyCactus)
				{
					infoLabel.text = "购买武器“仙人掌”？";
					MenuRootController.instance.BackMenu();
				}
				else if(isBuySeason)
				{
					infoLabel.text = "解锁赛季“" + seasonController.SelectedSeason().seasonName + "”？";
					MenuRootController.instance.BackMenu();
				}
				else if(isBuyGold)
				{
					// Shows the total gold the exchange grants: diamond price times DiamondToGold
					// plus the bonus, e.g. 10 × 80 + 200 = 1000.
					infoLabel.text = "兑换" + (buyGold.payCost.value * CostInfo.DiamondToGold + buyGold.handselCost.value) + "金币？";
					// The gold case opens the store on its gold tab instead of going back a menu.
					storeController.ShowGold();
				}
				
				DialogRootController.instance.ShowDialog(DialogType.Confirm);
			}
		}
	}
	
	public void DoDiamondBuy()
	{
		// Runs the buy method of the flagged kind; a null object skips the buy, but the slot is
		// still cleared.
		if(isBuyMotor)
		{
			if(buyMotor != null)
				buyMotor.BuyMotor();
		}
		else if(isBuyMissile)
		{
			if(buyProp != null)
				buyProp.BuyProp();
		}
		else if(isBuyCactus)
		{
			if(buyWeapon != null)
				buyWeapon.BuySelectedWeapon();
		}
		else if(isBuySeason)
		{
			if(buySeason != null)
				buySeason.UnLockSeason();
		}
		else if(isBuyGold)
		{
			if(buyGold != null)
				buyGold.BuyGold();
		}
		
		// Also clears any entry the buy method queued again, as PropShowController.BuyProp does
		// before it spends.
		RemoveAll();
	}
}
