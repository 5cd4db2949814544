/*
 * Marks this object at Start so that scene loads don't destroy it.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

	void Start(){
		DontDestroyOnLoad (gameObject);
	}

	void Update () {
	
	}
}
