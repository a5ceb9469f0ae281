/*
 * Runs the tutorial steps on top of GuideShowController. ShowGuide logs the step, turns this
 * object on, shows the overlay for the step, and then applies that step's side effects: it enables
 * missiles, grants the finish reward once, or switches menus. CloseGuide reads the current step
 * and undoes the pause or the panel clipping that ShowGuide applied. It then pops the overlay,
 * hides this object and chains into the next step for some types. GameData.isShowMenuGuide decides
 * whether a step pauses gameplay or only changes a menu, and the END steps clear it.
 */
using UnityEngine;

public class GuideExeMessage : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so it stays null until this component's first Start has run.
	/// </summary>
	public static GuideExeMessage instance;
	public GuideShowController guideController;
	public GameObject Reward;
	public UILabel DiamondLabel;
	public UILabel GoldLabel;
	public UIPanel weaponPanel;
	
	void Start() {
		instance = this;
	}
	
	public void ShowGuide(GuideType type) {
		GameAnalytics.GuideLevelAnalytics(type, false);
		if(!gameObject.activeInHierarchy) {
			gameObject.SetActive(true);
		}
		guideController.ShowGuide(type);
		if(type == GuideType.SHOOT_MISSILE) {
			GameData.useMissileEnable = true;
		} else if(type == GuideType.FINISH) {
			// The persisted flag is set before any currency is added, so the reward is paid out
			// once only. A later FINISH only hides the Reward panel.
			if(!GameData.hasGetGuideReward) {
				GameData.hasGetGuideReward = true;
				CommonUtil.SetDataBool("hasGetGuideReward", GameData.hasGetGuideReward);
				if(!Reward.activeInHierarchy) {
					Reward.SetActive(true);
				}
				DiamondLabel.text = GameData.guideDiamondCount + string.Empty;
				GoldLabel.text = GameData.guideGoldCount + string.Empty;
				// Stored totals are reloaded before adding the guide amounts. For example, a saved
				// gold of 100 plus a guideGoldCount of 50 writes 150.
				GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 0);
				GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 0);
				GameData.goldCount += GameData.guideGoldCount;
				GameData.diamondCount += GameData.guideDiamondCount;
				CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
				CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount);
			} else {
				if(Reward.activeInHierarchy) {
					Reward.SetActive(false);
				}
			}
			SoundManager.instance.PlayGameWin();
		} else if(type == GuideType.CLICK_WEAPON) {
			MenuRootController.instance.ShowMenu(MenuType.MAIN);
		} else if(type == GuideType.CLICK_UPDATE_MOTOR) {
			MenuRootController.instance.ShowMenu(MenuType.GARAGE);
		}
		// Outside a menu guide, every step except FINISH pauses gameplay, and FINISH stops the
		// background music instead. Inside a menu guide, SELECT_WEAPON turns off clipping on
		// weaponPanel, and CloseGuide restores SoftClip.
		if(!GameData.isShowMenuGuide) {
			if(type == GuideType.FINISH) {
				SoundManager.instance.StopGameBackGroundMusic();
			} else {
				PlayExeMessage.instance.OnlyPauseGame();
			}
		} else {
			if(type == GuideType.SELECT_WEAPON) {
				weaponPanel.clipping = UIDrawCall.Clipping.ConstrainButDontClip;
			}
		}
	}
	
	/// <summary>
	/// The current type is read before the guide is popped, because CurrentType returns NONE once
	/// the stack is empty; with no guide showing there is nothing to close.
	/// </summary>
	public void CloseGuide() {
		GuideType tempType = guideController.CurrentType();
		if(tempType == GuideType.NONE) return;
		GameAnalytics.GuideLevelAnalytics(tempType, true);
		if(tempType == GuideType.FINISH) {
			PlayExeMessage.instance.BackMain();
		} else {
			if(GameData.isShowMenuGuide) {
				if(tempType == GuideType.SELECT_WEAPON) {
					weaponPanel.clipping = UIDrawCall.Clipping.SoftClip;
				}
			} else {
				PlayExeMessage.instance.OnlyResumGame();
			}
		}
		guideController.CloseGuide();
		
		if(gameObject.activeInHierarchy) {
			gameObject.SetActive(false);
		}
		
		// The chaining runs after this object is hidden, and ShowGuide turns it back on.
		// START_SELECT_WEAPON leads into SELECT_WEAPON, and CLICK_UPDATE_MOTOR leads into
		// START_UPDATE_MOTOR.
		if(tempType == GuideType.START_SELECT_WEAPON) {
			ShowGuide(GuideType.SELECT_WEAPON);
		} else if(tempType == GuideType.END_SELECT_WEAPON) {
			// The end of the weapon menu guide returns to the previous menu and hides dialogs.
			GameData.isShowMenuGuide = false;
			MenuRootController.instance.BackMenu();
			DialogRootController.instance.Show(false);
		} else if(tempType == GuideType.CLICK_UPDATE_MOTOR) {
			ShowGuide(GuideType.START_UPDATE_MOTOR);
		} else if(tempType == GuideType.END_UPDATE_MOTOR) {
			GameData.isShowMenuGuide = false;
		}
	}
}
