using UnityEngine;

/// <summary>
/// Sample script showing how it's possible to bulk-equip a bunch of items. Simply attach to an empty game object.
/// The script will automatically equip all items specified in the array above.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		// If the items are specified
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Find or create an equipment
			InvEquipment eq = GetComponent<InvEquipment>();
			// An existing InvEquipment is reused, and one is added only when none is present.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Get the maximum quality for this item (ignores 'Set' and 'Unique' qualities)
			int maxQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				// Create a new item using the defined base item ID
				if (bi != null)
				{
					InvGameItem item = new InvGameItem(id, bi);
					// Integer Random.Range excludes the upper bound, so quality is drawn from 0 to
					// 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// The component removes itself after one pass, so the items are equipped only once.
		Destroy(this);
	}
}
