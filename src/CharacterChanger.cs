/*
 * Swaps the visible character model under the "Character" object, keeping the selection in static
 * fields shared by every instance. Start must run first: it records the root and its
 * PlayerMovement, resets the index to 0 and finds the current model child by name.
 * SelectNewCharacter loads a prefab named after the character from Resources/Characters, copies
 * the old model's transform onto it and destroys the old model.
 */
using UnityEngine;

public class CharacterChanger : MonoBehaviour {

	static GameObject character;
	static GameObject oldCharacter;

	static int currentPlayerIndex;
	public RuntimeAnimatorController[] characterSuperAnimations;
	static PlayerMovement script;


	void Start () {
		character = GameObject.Find ("Character");
		script = character.GetComponent<PlayerMovement> ();
		currentPlayerIndex = 0;

		oldCharacter = GameObject.Find ("Character/" + GetSelectedPlayerName());
	}

	public static void SelectNewCharacter(int id){
		// Choosing the current index does nothing, so no duplicate model is spawned.
		if (currentPlayerIndex != id) { 
			GameObject newCharacter = null;
				currentPlayerIndex = id;
				newCharacter = Instantiate (Resources.Load ("Characters/" + GetSelectedPlayerName())) as GameObject;
				newCharacter.name = GetSelectedPlayerName();
				PrepareNewCharacter (newCharacter);
		}
	}

	void Update(){
	}

	/// <summary>
	/// Indices 0 to 5 give names used both as prefab paths and as child object names; any other
	/// index gives null.
	/// </summary>
	public static string GetPlayerName(int index)
	{
				switch(index)
				{
				case 0:
					return "HUMPTY DUMPTY";
				case 1:
						return "KARATE EGG";
				case 2:
						return "THE BOXER";
				case 3:
						return "ULTIMATE VILLIAN";
				case 4:
						return "X-EGG";
				case 5:
						return "QUARTER-EGG";
				default:
					return null;

				}
	}

	public static string GetSelectedPlayerName()
	{
		return GetPlayerName(currentPlayerIndex);
	}

			public static bool IsPlayerSelected(int index){
				return 	currentPlayerIndex == index;
			}

			/// <summary>
			/// The transform is copied before the old model is destroyed, and oldCharacter is
			/// updated so the next swap copies from the new model.
			/// </summary>
			static void PrepareNewCharacter (GameObject newCharacter){
						newCharacter.transform.position = oldCharacter.transform.position;
						newCharacter.transform.eulerAngles = oldCharacter.transform.eulerAngles;
						newCharacter.transform.parent = character.transform;
						newCharacter.transform.localScale = oldCharacter.transform.localScale;

						GameObject tempOldCharacter = oldCharacter;
						oldCharacter = newCharacter;
						Destroy (tempOldCharacter);

						newCharacter.SetActive (true);
			}

	/// <summary>
	/// Searches direct children only and returns the first with a matching name, or null.
	/// </summary>
	static GameObject FindingComponent(GameObject obj, string component)
	{
		Transform temp = obj.transform;
		foreach(Transform tr in temp)
		{
			if(tr.name == component)
			{
				return tr.gameObject;
			}
		}
		return null;
	}
}
