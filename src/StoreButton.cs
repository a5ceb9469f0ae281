/*
 * Lights its side marker unless the menu guide is showing, and a click opens the store's spree
 * section.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour 
{
	public StoreBoardController storeController;	
	public GameObject sideLight;
	
	void Update()
	{
		if(!GameData.isShowMenuGuide)
		{
			if(!sideLight.activeInHierarchy)
			{
				sideLight.SetActive(true);
			}
		}
        else
        {
			if(sideLight.activeInHierarchy)
			{
				sideLight.SetActive(false);
			}
		}
	}
	
	void OnClick()
	{
		storeController.ShowSpree();
	}
}
