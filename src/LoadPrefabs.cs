using UnityEngine;

public class LoadPrefabs : MonoBehaviour 
{
	/// <summary>
	/// Static, so once it is set, Awake in later instances skips creating it.
	/// </summary>
	public static GameObject androidInterface;
	void Awake () 
	{
		if (androidInterface == null)
		{
			androidInterface = Instantiate(androidInterface) as GameObject;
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
