using UnityEngine;

/// <summary>
/// Add this script to any game object and it will be destroyed, but only after the equipment items have been added
/// to it. Useful for making player's avatars follow their equipped items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
    /// <summary>
    /// Equip all the specified items at their random levels and qualities.
    /// </summary>

    void Start()
    {
        if (itemIDs != null && itemIDs.Length > 0)
        {
            InvEquipment equipment = GetComponent<InvEquipment>();
            if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

            int qualityLevels = 12;
            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int id = itemIDs[i];
                // Unknown IDs are logged and skipped, and the remaining IDs are still equipped.
                InvBaseItem baseItem = InvDatabase.FindByID(id);

                if (baseItem != null)
                {
                    InvGameItem item = new InvGameItem(id, baseItem);
                    // Integer Random.Range excludes the maximum, so quality falls in 0 to 11.
                    item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
                    item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
                    equipment.Equip(item);
                }
                else Debug.LogWarning("Can't resolve the item ID of " + id);
            }
        }
        // Removes only this component, not the game object, and runs even when itemIDs is null or
        // empty.
        Destroy(this);
    }

    /// <summary>
    /// IDs of the items to equip.
    /// </summary>

    public int[] itemIDs;
}
