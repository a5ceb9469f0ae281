// Stand-in for NGUI 3's inventory example: item databases (InvDatabase), item kinds (InvBaseItem),
// item instances (InvGameItem), a holder of equipped items by slot (InvEquipment) and the base
// class of item slots (UIItemSlot).
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The databases on active objects.</summary>
	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	/// <summary>The item with that id in any database, or null.</summary>
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item != null && item.id == id) return item;
		return null;
	}
}

[Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

	public int id;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		baseItemID = id;
		this.baseItem = baseItem;
	}

	public int baseItemID { get; private set; }
	public InvBaseItem baseItem { get; private set; }
}

public class InvEquipment : MonoBehaviour
{
	[NonSerialized] private readonly Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	/// <summary>Puts the item in its kind's slot and returns the item that was there; an item without a slot is handed back.</summary>
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None) return item;
		return Replace(item.baseItem.slot, item);
	}

	/// <summary>Puts the item (null empties the slot) in the slot and returns what was there; an item made for another slot is handed back.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem != null && item.baseItem.slot != slot) return item;
		InvGameItem old = GetItem(slot);
		if (item == null) equipped.Remove(slot);
		else equipped[slot] = item;
		return old;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return equipped.TryGetValue(slot, out item) ? item : null;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>The item the slot shows.</summary>
	protected abstract InvGameItem observedItem { get; }

	/// <summary>Puts the item in the slot and returns the one it held.</summary>
	protected abstract InvGameItem Replace(InvGameItem item);
}
