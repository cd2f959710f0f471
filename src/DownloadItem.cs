/*
 * Holds only a bundle id set in the inspector, with no behavior of its own.
 */
using UnityEngine;

public class DownloadItem : MonoBehaviour {
    public int idBundle;
}
