// Stand-ins for NGUI's example inventory: InvBaseItem (an item kind in a database), InvDatabase
// (a scene's item list, searched by id), InvGameItem (one rolled item of a kind) and InvEquipment
// (the items a character wears, one per slot).
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Body }

	public int id;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	static List<InvDatabase> list = new List<InvDatabase>();

	void Awake() { list.Add(this); }

	// The item kind with this id in any database of the scene, or null.
	public static InvBaseItem FindByID(int id)
	{
		list.RemoveAll(d => d == null);
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

public class InvGameItem
{
	public enum Quality { Broken, Cracked, Worn, Plain, Sturdy, Fine, Tempered, Masterwork, Superior, Rare, Heroic, Ancient, Mythic }

	public InvBaseItem baseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi)
	{
		baseItem = bi;
	}
}

public class InvEquipment : MonoBehaviour
{
	// Indexed by InvBaseItem.Slot.
	public InvGameItem[] equipped = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	// Puts the item in its slot and returns what was there before; an item with no slot stays out.
	public InvGameItem Equip(InvGameItem item)
	{
		int slot = (int)item.baseItem.slot;
		if (slot == 0) return item;
		InvGameItem prev = equipped[slot];
		equipped[slot] = item;
		return prev;
	}
}
