/*
 * Holds three public GameObject references and has no behaviour of its own.
 */
using UnityEngine;

public class bookProperties : MonoBehaviour
{
	public GameObject position_botonAnterior;
	public GameObject position_botonSiguiente;
	public GameObject paginaVacia;
}
