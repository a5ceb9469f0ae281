using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This button equips a random item on click. Used as an example. Attach to any object with a BoxCollider.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
    /// <summary>
    /// Item equipment.
    /// </summary>

    public InvEquipment equipment;

    /// <summary>
    /// Equip a random item.
    /// </summary>

    void OnClick()
    {
        if (equipment == null) return;

        // Only the first database is used, so InvDatabase.list must hold at least one entry.
        List<InvBaseItem> list = InvDatabase.list[0].items;
        if (list.Count == 0) return;

        // Get the random chance for adding items of epic quality and higher
        int qualityLevels = 12; 

        // Pick a random item ID (this will be a list index)
        int itemID = Random.Range(0, list.Count);

        InvBaseItem baseItem = list[itemID];

        // Create a matching inventory item and equip it
        InvGameItem item = new InvGameItem(itemID, baseItem);
        // Integer Random.Range excludes the maximum, so quality falls in 0 to 11.
        item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
        item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
        equipment.Equip(item);
    }
}
