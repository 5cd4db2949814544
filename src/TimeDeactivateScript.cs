/*
 * Each time the object is enabled, it turns itself off again after time seconds.
 */
using UnityEngine;
using System.Collections;

public class TimeDeactivateScript : MonoBehaviour
{
    public float time;

	void Start ()
    {
    }

    void OnEnable()
    {
        StartCoroutine (deactivateObject ());
    }

    IEnumerator deactivateObject ()
    {
		yield return new WaitForSeconds (time);
        gameObject.SetActive (false);
	}
}
