/*
 * Start only waits half a second and then ends, doing nothing else.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class ShowAdOnStart : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start ()
	{
		yield return new WaitForSeconds(0.5f);


	}

	

}
