/*
 * A store button that opens the diamond section, and is disabled while the store menu itself is
 * current.
 */
using UnityEngine;

public class OpenDiamondButton : MonoBehaviour 
{
	public MenuRootController rootController;
	public StoreBoardController storeController;
	private UIButton uiButton;
	
	void Start () 
	{
		uiButton = GetComponent<UIButton>();
	}
	
	void Update () 
	{
		// The enabled state is only written when it disagrees with the menu, so it changes once
		// per menu change.
		if(rootController.currentType() == MenuType.STORE 
        && uiButton.isEnabled == true)
        {
			uiButton.isEnabled = false;
		}
        else if(rootController.currentType() != MenuType.STORE 
        && uiButton.isEnabled == false)
        {
			uiButton.isEnabled = true;
		}
	}	
	
	void OnClick()
	{
		storeController.ShowDiamond ();
	}
}
