using UnityEngine;


//Esta clase sirve para identificar en el debug.log los objetos 3D cuyas texturas no se han descargado correctamente

[System.Serializable]
public class id3D : MonoBehaviour {
	
	/// <summary>
	/// Together with tipo3D, this tells which point's building or book this object is.
	/// </summary>
	public int idPunto;		//Id del punto al cual pertenece este objeto 3D
	public int tipo3D;		//Nos idica si el objeto 3D es de tipo:
							//tipo=0 es edificio 3D
							//tipo=1 es libro 3D

}
