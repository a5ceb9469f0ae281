/*
 * Shows the small icon of the selected weapon and uses the weapon on click. In the guide scene it
 * closes the guide first and defers the use by one frame.
 */
using UnityEngine;
using System.Collections;

public class UseWeaponButton : MonoBehaviour 
{
	
	public UISprite iconUI;

	void Start () 
	{
		UpdateIcon();
	}
	
	void OnEnable()
	{
		UpdateIcon();
	}
	
	private void UpdateIcon()
	{
		// Before play starts, or with no selected weapon, the icon is left as it is, as it is for
		// any type not listed below.
		if(!GameData.isStartToPlay 
            || GameData.selectedWeapon == null )
		{	
			return;
		}
		
		switch (GameData.selectedWeapon.type) 
		{
		case WeaponType.Boots:
			iconUI.spriteName = "Icon_Weapon_Boots_Small";
			break;
		case WeaponType.Bat:
			iconUI.spriteName = "Icon_Weapon_Bat_Small";
			break;
		case WeaponType.Chain:
			iconUI.spriteName = "Icon_Weapon_Chain_Small";
			break;
		case WeaponType.Cactus:
			iconUI.spriteName = "Icon_Weapon_Cactus_Small";
			break;
		default:
			break;
		}
	}
	
	public void OnClick ()
	{
		if(GameData.isInGuideScene)
		{
			GuideExeMessage.instance.CloseGuide();
			StartCoroutine(UseWeapon());
		}
        else
        {
			PlayExeMessage.instance.UseWeapon();
		}
	}
	
	IEnumerator UseWeapon()
	{
		yield return 0;//wait a frame
		PlayExeMessage.instance.UseWeapon();
	}	
}
