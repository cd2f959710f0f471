using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sample script showing how you can equip a random item from the database.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Only the first database's items are offered. An empty list returns without equipping.
		List<InvBaseItem> choices = InvDatabase.list[0].items;
		if (choices.Count == 0) return;

		// Get the maximum quality for this item (ignores 'Set' and 'Unique' qualities)
		int maxQuality = 12;

		// Randomly(!) pick the base item
		int index = Random.Range(0, choices.Count);
		InvBaseItem baseItem = choices[index];

		// Create a new item based off of the random item
		InvGameItem item = new InvGameItem(index, baseItem);
		// Quality is drawn from 0 to 11, since the integer overload excludes 12.
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip the item
		equipment.Equip(item);
	}
}
