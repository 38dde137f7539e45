/*
 * At start, in play and in edit mode, applies the sorting layer (only when it is non-empty) and
 * the sorting order to this object's renderer.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CTk2DFont : MonoBehaviour 
{
	public int sortingOrder;
	public string sortingLayer;

	void Start()
	{
		if( !string.IsNullOrEmpty( sortingLayer ) )
		{
			transform.GetComponent<Renderer>().sortingLayerName = sortingLayer;
		}

		transform.GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
}
