using UnityEngine;

/// <summary>
/// Equipment slot -- connected to the specified equipment, and makes it possible
/// to place inventory items into it.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem
	{
		// With no equipment assigned the slot reads as empty, and Replace hands the item back
		// unchanged, so nothing is lost.
		get { return equipment != null ? equipment.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		return equipment != null ? equipment.Replace(slot, item) : item;
	}
}
