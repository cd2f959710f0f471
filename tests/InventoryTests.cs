/*
 * Checks the inventory scene. Items are equipped at start and shown as clones under their attach
 * points. Clicking slots picks up, stores, refuses and re-equips items through the static held
 * item. Random equipping changes exactly one slot, and unknown item IDs are warned about. A slot
 * with no equipment or storage shows nothing and hands the item back. It also checks that
 * SampleAppUIRect scales its values by the screen width.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests {
	static InvEquipment Equipment() {
		return Play.Find("Character").GetComponent<InvEquipment>();
	}

	/// <summary>
	/// Names of every object with a Renderer under an attach point, which is where an equipped
	/// item's model appears.
	/// </summary>
	static string[] Children(string point) {
		return Play.Find(point).GetComponentsInChildren<Renderer>().Select(r => r.gameObject.name).ToArray();
	}

	[Fact]
	public void ItemsAreEquippedAtStartShownAtTheirPointsAndSwappedWithTheSlots() {
		Play.Load("Inventory");
		// No EquipItems component remains on the character once the scene has started.
		Assert.Null(Play.Find("Character").GetComponent<EquipItems>());
		InvGameItem sword = Equipment().GetItem(InvBaseItem.Slot.Weapon);
		Assert.Equal("Espada", sword.baseItem.name);
		// The equipped item's level is random, between 1 and 10.
		Assert.InRange(sword.itemLevel, 1, 10);
		Assert.Equal(new[] { "Espada(Clone)" }, Children("WeaponPoint"));
		Assert.Equal(new[] { "Armadura(Clone)" }, Children("BodyPoint"));
		Assert.Equal(sword.name, Play.Text("WeaponSlot"));
		// Clicking the weapon slot picks the sword up as held and removes its model from the
		// attach point.
		Play.Do("click WeaponSlot");
		Assert.Same(sword, UIItemSlot.held);
		Assert.Empty(Children("WeaponPoint"));
		Play.Do("click StorageSlot1");
		Assert.Null(UIItemSlot.held);
		Assert.Equal(sword.name, Play.Text("StorageSlot1"));
		// The sword does not fit the head slot, so it stays held; clicking the weapon slot equips
		// it again.
		Play.Do("click StorageSlot1", "click HeadSlot");
		Assert.Same(sword, UIItemSlot.held);
		Play.Do("click WeaponSlot");
		Assert.Equal(new[] { "Espada(Clone)" }, Children("WeaponPoint"));
		InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body, InvBaseItem.Slot.Head };
		InvGameItem[] before = slots.Select(s => Equipment().GetItem(s)).ToArray();
		Play.Do("click EquipRandomItem");
		// Single throws unless exactly one of the four slots changed, and that item's model must
		// sit under the point named after its slot.
		InvGameItem random = slots.Select(s => Equipment().GetItem(s)).Where((item, i) => item != before[i]).Single();
		Assert.Equal(new[] { random.baseItem.name + "(Clone)" }, Children(random.baseItem.slot + "Point"));
	}

	[Fact]
	public void UnknownIdIsWarnedAboutAndEquippingOverAnItemReplacesItsAttachment() {
		Play.Load("Inventory");
		// ID 99 resolves to nothing and is warned about through the Debug stub's messages; ID 5
		// equips the Hacha over the sword and replaces its model.
		Play.Find("Character").AddComponent<EquipItems>().itemIDs = new[] { 99, 5 };
		Play.Do("wait 0.05");
		Assert.Contains("Warning: Can't resolve the item ID of 99", Debug.messages);
		Assert.Equal("Hacha", Equipment().GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
		Assert.Equal(new[] { "Hacha(Clone)" }, Children("WeaponPoint"));
	}

	[Fact]
	public void SlotWithoutEquipmentOrStorageShowsNothingAndHandsTheItemBack() {
		Play.Load("Inventory");
		Play.Do("click WeaponSlot");
		InvGameItem held = UIItemSlot.held;
		Play.Find("WeaponSlot").GetComponent<UIEquipmentSlot>().equipment = null;
		Play.Find("StorageSlot0").GetComponent<UIStorageSlot>().storage = null;
		// With equipment and storage set to null, neither click takes the held item, and both
		// labels are empty.
		Play.Do("click WeaponSlot", "click StorageSlot0");
		Assert.Same(held, UIItemSlot.held);
		Assert.Equal("", Play.Text("WeaponSlot"));
		Assert.Equal("", Play.Text("StorageSlot0"));
	}

	[Fact]
	public void SampleRectScalesEveryValueByTheScreenWidth() {
		// Screen.width is static and shared, so it is saved and restored. The rect is computed
		// from it on each read: 0.2 × 1000 gives y 200, and 0.2 × 500 gives 100.
		int width = Screen.width;
		SampleAppUIRect r = new SampleAppUIRect(0.1f, 0.2f, 0.3f, 0.4f);
		Screen.width = 1000;
		Assert.Equal(new Rect(100, 200, 300, 400), r.rect);
		Screen.width = 500;
		Assert.Equal(new Rect(50, 100, 150, 200), r.rect);
		Screen.width = width;
	}
}
