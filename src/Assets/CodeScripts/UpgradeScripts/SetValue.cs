using UnityEngine;


public class SetValue : MonoBehaviour {

    public GameObject TargetObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetValueTo(float Value)
    {
        TargetObj.transform.localPosition = new Vector3(Value, TargetObj.transform.localPosition.y, TargetObj.transform.localPosition.z);
    }
}
