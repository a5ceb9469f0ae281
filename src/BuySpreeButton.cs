/*
 * Shows the bundle's price with two decimals; ShowSpree opens the dialog selected by spreeType.
 */
using UnityEngine;

public class BuySpreeButton : MonoBehaviour {

    public DialogType spreeType;
    public UILabel payCountLabel;
    public SpreeData spreeData;

    private void Start()
    {
        payCountLabel.text = spreeData.buyCost.value + ".00";
    }

    public void ShowSpree()
    {
        DialogRootController.instance.ShowDialog(spreeType);
    }
}
