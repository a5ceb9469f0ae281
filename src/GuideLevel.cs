/*
 * Sets up and completes the tutorial level. StartGuide marks the guide scene, loads the guide
 * level, motor and weapon into GameData's selection, and opens the loading menu. PassGuide leaves
 * the guide scene, hides dialogs, and records that the later menu and upgrade guides are no longer
 * needed.
 */
using UnityEngine;

public class GuideLevel : MonoBehaviour {
	public MenuRootController menuController;
	public DialogRootController dialogController;
	public LevelData guideLevel;
	public MotorData guideMotor;
	public WeaponData guideWeapon;
	public GameObject guideBoard;
	
	void Start() {
	}
	
	public void StartGuide() {
		GameData.isInGuideScene = true;
		GameData.selectedLevel = guideLevel;
		GameData.selectedMotor = guideMotor;
		GameData.selectedWeapon = guideWeapon;
		RecordGuide(false);
		menuController.ShowMenu(MenuType.START_LOAD);
		GameAnalytics.GuideLevelAnalytics(GuideType.START, false);
	}
	
	public void PassGuide() {
		GameData.isInGuideScene = false;
		RecordGuide(true);
		dialogController.Show(false);
	}
	
	/// <summary>
	/// Both start and pass clear and persist isFirstIntoGame. Only a pass also persists false for
	/// the menu and upgrade guide flags.
	/// </summary>
	private void RecordGuide(bool isPass) {
		if(GameData.isFirstIntoGame) {
			GameData.isFirstIntoGame = false;
			CommonUtil.SetDataBool("isFirstIntoGame", GameData.isFirstIntoGame);
		}
		if(isPass) {
			GameData.isNeedMenuGuide = false;
			CommonUtil.SetDataBool("isNeedMenuGuide", false);
			GameData.isNeedUpdateGuide = false;
			CommonUtil.SetDataBool("isNeedUpdateGuide", false);
		}
	}
}
