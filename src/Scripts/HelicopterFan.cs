using UnityEngine;

public class HelicopterFan : MonoBehaviour
{

	public bool x;
	public bool y;
	public bool z;
	public float speed;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		// Spins around its own up axis at speed degrees per second.
		transform.RotateAround (transform.position, transform.up, Time.deltaTime * speed);
	}
}
