/*
 * Spins the object about y at speed degrees per second from a random whole-degree heading.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float speed;

    void Start()
    {
        transform.eulerAngles = new Vector3(0f, Random.Range(0, 360), 0f);
    }

    void Update()
    {
        transform.Rotate(new Vector3(0f, speed * Time.deltaTime, 0f));
    }
}
