using UnityEngine;
/// <summary>
/// Change object sorting layer.
/// </summary>
public class AdjustSortingLayer : MonoBehaviour 
{
	public string layer;
	public int orderInLayer;

	// Use this for initialization
	void Start () {
		// Needs a Renderer on this GameObject; layer should name a sorting layer defined in the
		// project.
		GetComponent<Renderer>().sortingLayerName = layer;
		GetComponent<Renderer>().sortingOrder = orderInLayer;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
