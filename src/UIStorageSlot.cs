using UnityEngine;

/// <summary>
/// Storage slot is able to show the contents of the observed storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	protected override InvGameItem observedItem
	{
		// Without storage the slot reads as empty, and Replace returns the item untouched.
		get { return storage != null ? storage.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		return storage != null ? storage.Replace(slot, item) : item;
	}
}
