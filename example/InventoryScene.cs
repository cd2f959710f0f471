// The "Inventory" scene, built as a scene using NGUI's inventory example components would be: a
// database, a character with equipment and attachment points, equipment and storage slots.
using UnityEngine;

public static class InventoryScene {
	public static void Build() {
		// Item prefabs live under the inactive "Prefabs" object, so they never count as visible.
		GameObject prefabs = Scenes.Obj("Prefabs", null, false);
		InvDatabase database = new GameObject("Database").AddComponent<InvDatabase>();
		string[] names = { "Espada", "Escudo", "Armadura", "Casco", "Hacha" };
		InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body, InvBaseItem.Slot.Head, InvBaseItem.Slot.Weapon };
		// The five items get id16 values 1 to 5 and level ranges that rise by 5 each; the third
		// item (i = 2) covers levels 11 to 20.
		for (int i = 0; i < names.Length; i++) {
			GameObject prefab = Scenes.Obj(names[i], prefabs);
			prefab.AddComponent<Renderer>();
			database.items.Add(new InvBaseItem { id16 = i + 1, name = names[i], slot = slots[i], minItemLevel = 1 + 5 * i, maxItemLevel = 10 + 5 * i, attachment = prefab });
		}

		GameObject character = new GameObject("Character");
		InvEquipment equipment = character.AddComponent<InvEquipment>();
		// 1 and 3 are the id16 values given to Espada and Armadura.
		character.AddComponent<EquipItems>().itemIDs = new[] { 1, 3 };
		GameObject slotsPanel = new GameObject("EquipmentSlots");
		// Each slot kind gets an attachment point on the character and a UI slot in the panel, and
		// every UI slot is bound to the same InvEquipment.
		foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body, InvBaseItem.Slot.Head }) {
			Scenes.Obj(slot + "Point", character).AddComponent<InvAttachmentPoint>().slot = slot;
			UIEquipmentSlot ui = Scenes.Obj(slot + "Slot", slotsPanel).AddComponent<UIEquipmentSlot>();
			ui.equipment = equipment;
			ui.slot = slot;
			ui.label = ui.gameObject.AddComponent<UILabel>();
		}
		GameObject random = Scenes.Sprite("EquipRandomItem", null, "boton_azar").gameObject;
		random.AddComponent<BoxCollider>();
		random.AddComponent<EquipRandomItem>().equipment = equipment;

		UIItemStorage storage = new GameObject("Storage").AddComponent<UIItemStorage>();
		// Four storage slots, numbered 0 to 3, fill the four places that maxItemCount allows.
		storage.maxItemCount = 4;
		for (int i = 0; i < 4; i++) {
			UIStorageSlot ui = Scenes.Obj("StorageSlot" + i, storage.gameObject).AddComponent<UIStorageSlot>();
			ui.storage = storage;
			ui.slot = i;
			ui.label = ui.gameObject.AddComponent<UILabel>();
		}
	}
}
