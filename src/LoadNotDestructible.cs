/*
 * Creates the prefab once on the first Start and keeps it in a static field, so later instances
 * skip it.
 */
using UnityEngine;

public class LoadNotDestructible : MonoBehaviour {

	public Transform notDestructiblePrefab;
	public static Transform notDestructible;
	// Use this for initialization
	void Start () {
		if(notDestructible==null)
		{
			notDestructible = Instantiate(notDestructiblePrefab);
		}
	}
}
