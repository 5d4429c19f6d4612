using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("After",0.8f);
	}

	void After()
	{
		transform.parent.transform.parent = null;
		GetComponent<Rigidbody> ().AddExplosionForce (2000, transform.position, 100f);	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
