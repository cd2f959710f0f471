using UnityEngine;

/// <summary>
/// Equipment attachment point. Items that have the specified slot will get instantiated as children of this object when equipped.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again keeps the current child. A different prefab destroys the
		// old child first, and null only clears it.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform ct = mChild.transform;
				// After parenting, the local transform is reset so the child sits exactly on this
				// point with unit scale.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
