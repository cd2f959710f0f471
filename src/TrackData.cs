using UnityEngine;


//Datos de un objetivo de realidad aumentada que la camara AR ha encontrado o perdido

[System.Serializable]
public class TrackData {
	
	/// <summary>
	/// Indexes Puntos.listaPuntos; tipo3D tells whether the target shows its building or its book.
	/// </summary>
	public int id3D;		//Id del punto al cual pertenece el objetivo
	public int tipo3D;		//Nos idica si el objeto 3D es de tipo:
							//tipo=0 es edificio 3D
							//tipo=1 es libro 3D

}
