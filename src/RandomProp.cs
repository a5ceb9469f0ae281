/*
 * Holds the random prop bonus for the next race. GetRandomProp picks one of randomPropInfos, saves
 * its index and shows its description. InitRandomProp restores it from storage whenever the object
 * starts or is enabled. A stored index of -1 means none is held, and PropSelectedInfo sets it back
 * to -1 once the bonus is applied. Update shows the label and background only while a random prop
 * is held.
 */
using UnityEngine;

public class RandomProp : MonoBehaviour
{
	
	public PropInfo[] randomPropInfos;
	
	public GameObject BackGround;
	public UILabel infoLabel;
	
	public WeaponSelectController weaponController;
	
	public GameObject changeEffect;
	// Use this for initialization
	void Start ()
	{	
		InitRandomProp();
		// Runs Update at once so visibility is right from the first frame.
		Update();
	}
	
	void OnEnable()
	{
		InitRandomProp();
		Update();
	}

	// Update is called once per frame
	void Update ()
	{
		if(GameData.randomProp != null)
		{
			if(!infoLabel.gameObject.activeInHierarchy)
				infoLabel.gameObject.SetActive(true);
			
			if(!BackGround.gameObject.activeInHierarchy)
				BackGround.gameObject.SetActive(true);
		}
		else
		{
			if(infoLabel.gameObject.activeInHierarchy)
				infoLabel.gameObject.SetActive(false);
			
			if(BackGround.gameObject.activeInHierarchy)
				BackGround.gameObject.SetActive(false);
		}
	}
	
	private void InitRandomProp()
	{
		GameData.randomPropIndex = CommonUtil.GetDataInt("RandomPropIndex", -1);
		if(GameData.randomPropIndex != -1)
		{
			// The stored index points into randomPropInfos, so the array must keep its order and
			// length across saves.
			GameData.randomProp = randomPropInfos[GameData.randomPropIndex];
			UpdateLabel();
		}
		else
			GameData.randomProp = null;
	}
	
	public void GetRandomProp()
	{
		// The int overload excludes the upper bound, so each index from 0 to Length - 1 can come
		// up with equal chance.
		GameData.randomPropIndex = Random.Range(0, randomPropInfos.Length);
		CommonUtil.SetDataInt("RandomPropIndex", GameData.randomPropIndex);
		GameData.randomProp = randomPropInfos[GameData.randomPropIndex];
		UpdateLabel();
		
		ShowChangeEffect();
	}
	
	private void ShowChangeEffect()
	{
		// The effect spawns at this object's position, turned -90 degrees about z.
		Instantiate(changeEffect, gameObject.transform.position, Quaternion.Euler(0, 0, -90));
	}
	
	private void UpdateLabel()
	{
		// Activates the label first, so the text below lands on a visible label.
		Update();
		
		string text = string.Empty;
		switch(GameData.randomProp.type)
		{
			case PropType.Coin:
				text = "单局金币数量提升" + GameData.randomProp.value + "倍";
				break;
			case PropType.StartSprint:
				text = "开局冲刺" + GameData.randomProp.value + "秒";
				break;
			case PropType.Nitrogen:
				text = "开局氮气罐储备量增加" + GameData.randomProp.value + "%";
				break;
			case PropType.Performance:
				text = "单局提升赛车所有属性" + GameData.randomProp.value + "%";
				break;
			case PropType.RevivalSprint:
				text = "重置后加速" + GameData.randomProp.value + "秒";
				break;
			case PropType.Weapon:
				text = "本局免费使用<" + weaponController.weapons[(int)GameData.randomProp.value].weaponName + ">道具";
				break;
			// Other types leave the label empty.
			default:
				break;
				
		}
		infoLabel.text = text;
	}
}
