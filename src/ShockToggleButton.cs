/*
 * Shows the saved shock flag on a toggle each frame, and a click flips that flag and stores it.
 */
using UnityEngine;

public class ShockToggleButton : MonoBehaviour
{
    public UIToggle toggle;

    void Update()
    {
        toggle.value = GameData.isShockOpened;
    }

    void OnClick()
    {
        GameData.isShockOpened = GameData.isShockOpened ? false : true;
        CommonUtil.SetDataBool("isShockOpened", GameData.isShockOpened);
    }
}
