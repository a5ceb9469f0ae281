/*
 * Hides the tip tag once the shared tip flag is false, and a click clears that flag and saves it;
 * nothing here sets it back.
 */
using UnityEngine;

public class UpdateTipNoSeeButton : MonoBehaviour 
{
	public GameObject tipTag;
	
	void Start()
	{		
		Update();
	}
	
	void OnEnable()
	{
		Update();
	}
	
	void Update () 
	{		
		if(GameData.isUpdateTipSee == false)
		{
			tipTag.SetActive(false);
		}
	}		
		
	public void OnClick ()
	{
		if(GameData.isUpdateTipSee == true)
		{
			GameData.isUpdateTipSee = false;
            CommonUtil.SetDataBool("isUpdateTipSee", false);
		}
	}
}
