// Replaces NGUI's inventory example classes as the equipment and storage scripts use them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class InvBaseItem {
	public enum Slot { None, Weapon, Shield, Body, Head }

	public int id16;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	/// <summary>Shown at the attachment point of the item's slot while it is equipped.</summary>
	public GameObject attachment;
}

public class InvGameItem {
	public enum Quality { Poor, Common, Fine, Good, Sturdy, Strong, Superior, Rare, Exquisite, Magic, Epic, Legendary }

	public int id;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;
	public InvBaseItem baseItem;

	public InvGameItem(int id, InvBaseItem bi) {
		this.id = id;
		baseItem = bi;
	}

	public string name { get { return quality + " " + baseItem.name + " (level " + itemLevel + ")"; } }
}

public class InvDatabase : MonoBehaviour {
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The databases of the scene.</summary>
	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	public static InvBaseItem FindByID(int id) {
		return list.SelectMany(d => d.items).FirstOrDefault(i => i.id16 == id);
	}
}

/// <summary>One item a slot; what is equipped is attached at the points of its slot among the children.</summary>
public class InvEquipment : MonoBehaviour {
	Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) {
		return Replace(item.baseItem.slot, item);
	}

	/// <summary>Puts the item in the slot and returns what was there; an item of another slot is handed back.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item) {
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem previous = GetItem(slot);
		items[slot] = item;
		foreach (InvAttachmentPoint ap in gameObject.GetComponentsInChildren<InvAttachmentPoint>()) {
			if (ap.slot == slot) ap.Attach(item != null ? item.baseItem.attachment : null);
		}
		return previous;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) {
		InvGameItem item;
		return items.TryGetValue(slot, out item) ? item : null;
	}
}

public class UIItemStorage : MonoBehaviour {
	public int maxItemCount = 8;
	List<InvGameItem> items = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) {
		return slot < items.Count ? items[slot] : null;
	}

	/// <summary>Puts the item in the slot and returns what was there; past maxItemCount the item is handed back.</summary>
	public InvGameItem Replace(int slot, InvGameItem item) {
		if (slot >= maxItemCount) return item;
		while (items.Count <= slot) items.Add(null);
		InvGameItem previous = items[slot];
		items[slot] = item;
		return previous;
	}
}

/// <summary>Shows the item it observes; a tap swaps the item the cursor holds with it.</summary>
public abstract class UIItemSlot : MonoBehaviour {
	public static InvGameItem held;
	public UILabel label;

	abstract protected InvGameItem observedItem { get; }
	abstract protected InvGameItem Replace(InvGameItem item);

	void OnClick() {
		held = Replace(held);
	}

	void Update() {
		if (label != null) label.text = observedItem != null ? observedItem.name : "";
	}
}
