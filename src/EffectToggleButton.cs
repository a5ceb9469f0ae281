/*
 * Keeps the toggle checked while effects are running. A click flips isEffectPaused and saves it
 * under the same key.
 */
using UnityEngine;

public class EffectToggleButton : MonoBehaviour
{
    public UIToggle toggle;

    private void Update()
    {
        toggle.value = !GameData.isEffectPaused;
    }

    private void OnClick()
    {
        GameData.isEffectPaused = GameData.isEffectPaused ? false : true;
        CommonUtil.SetDataBool("isEffectPaused", GameData.isEffectPaused);
    }
}
