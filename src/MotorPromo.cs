/*
 * Offers a locked promoted motor in the garage. ShowPromo acts only when motorHandselIndex is set,
 * that motor is locked and random is at least 0.6. It then opens the garage on that motor, hands
 * its data to MotorPromoDialog and opens the dialog.
 */
using UnityEngine;

public class MotorPromo : MonoBehaviour {
	public static MotorPromo instance;
	public MotorShowController motorController;
	public BuyMotorButton buyMotor;
	private bool isFirstTimeEnable = true;
	private bool isFirstTimeIn = true;
	
	void Start() {
		instance = this;
	}
	
	void OnEnable() {
		// The very first enable never shows the promo. A later enable shows it at most once, and
		// passing 1 always clears the 0.6 check. During a menu guide, the first motor is shown
		// instead.
		if(!isFirstTimeEnable && isFirstTimeIn && !GameData.isShowMenuGuide && !GameData.isFirstTimeStart) {
			isFirstTimeIn = false;
			ShowPromo(1);
		} else if(GameData.isShowMenuGuide) {
			motorController.ShowByRealIndex(0);
		}
		if(isFirstTimeEnable) {
			isFirstTimeEnable = false;
		}
	}
	
	void Update() {}
	
	public void ShowPromo(float random) {
		if(GameData.motorHandselIndex != -1 && GameData.motorDatas[GameData.motorHandselIndex].isLock && random >= 0.6f) {
			MenuRootController.instance.ShowMenu(MenuType.GARAGE);
			motorController.ShowByRealIndex(GameData.motorHandselIndex);
			MotorPromoDialog.motorData = motorController.GetMotorDataByRealIndex(GameData.motorHandselIndex);
			DialogRootController.instance.ShowDialog(DialogType.MotorPromo);
		}
	}
	
	public void ToBuyMotor() {
		buyMotor.BuyMotor();
	}
}
