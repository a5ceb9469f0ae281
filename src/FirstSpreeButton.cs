/*
 * Opens the first-purchase bundle dialog, and its Update deactivates the button once that bundle
 * has been bought.
 */
using UnityEngine;

public class FirstSpreeButton : MonoBehaviour {
    
    
    void Update()
    {
        if (GameData.hasBuyFirstSpree)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        DialogRootController.instance.ShowDialog(DialogType.FirstSpree);
    }
}
