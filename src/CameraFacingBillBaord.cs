/*
 * Turns this object every frame to face directly toward the main camera.
 */
using UnityEngine;

public class CameraFacingBillBaord : MonoBehaviour {

	void Update () {
		transform.forward = -Camera.main.transform.forward;
	}
}
