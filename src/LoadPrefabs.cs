/*
 * Creates the interface object from its prefab only while the static reference is null, so later
 * Awake calls reuse the live instance.
 */
using UnityEngine;

public class LoadPrefabs : MonoBehaviour 
{
	public static GameObject androidInterface;
	public GameObject androidInterfacePrefab;
	void Awake () 
	{
		if (androidInterface == null)
		{
			androidInterface = Instantiate(androidInterfacePrefab);
			androidInterface.name = "AndroidInterface";
		}
	}
	
	void Start()
	{
	}
	
	void Update () 
	{
	}
}
