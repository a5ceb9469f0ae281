using UnityEngine;

/// <summary>
/// This script assumes that the slot is a sibling of the InvEquipment component.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
    public InvEquipment equipment;
    public InvBaseItem.Slot slot;

    /// <summary>
    /// With no equipment the slot shows nothing, and Replace hands the item back unchanged.
    /// </summary>
    protected override InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }

    protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
