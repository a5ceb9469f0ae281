/*
 * Mirrors isButtonMode on the toggle every frame. A click flips the flag and saves it under
 * isButtonMode.
 */
using UnityEngine;

public class ModeToggleButton : MonoBehaviour {

    public UIToggle toggle;

    private void Update()
    {
        toggle.value = GameData.isButtonMode;
    }

    private void OnClick()
    {
        GameData.isButtonMode = GameData.isButtonMode ? false : true;
        CommonUtil.SetDataBool("isButtonMode", GameData.isButtonMode);
    }
}
