/*
 * Pages through a serialized list of history entries in the information panel, restarting at the
 * first on each Show and wrapping at either end; the array needs at least one entry.
 */
using UnityEngine;


[System.Serializable]
public class ClaseHistoria {
    public string historiaTitle;
    public string historiaText;
}

public class Historia : MonoBehaviour {
    [SerializeField]
    public ClaseHistoria[] historias;
    public int index;
    public void Show() {
        index = 0;
        InformationManager.instance.Show();
        // Sends a 1-based position and the count, so entry 0 of 3 shows as 1 and 3.
        InformationManager.instance.SetText(historias[index].historiaTitle, historias[index].historiaText , true , index +1 , historias.Length);
        ResizePlugin.instance.SetSize(500);
    }

    public void Next() {
        index++;
        if (index >= historias.Length) {
            index = 0;
        }
        InformationManager.instance.SetText(historias[index].historiaTitle, historias[index].historiaText, true, index + 1, historias.Length);
    }

    public void Previous() {
        index--;
        if (index < 0) {
            index = historias.Length - 1;
        }
        InformationManager.instance.SetText(historias[index].historiaTitle, historias[index].historiaText, true, index + 1, historias.Length);
    }
    
    public void Hide() {
		InformationManager.instance.Hide ();
    }
}
