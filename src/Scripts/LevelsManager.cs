using UnityEngine;

public class LevelsManager : MonoBehaviour {

	public GameObject[] levls;
	/// <summary>
	/// Together with levls, entries are picked by StaticVariables.selectedLevel % 5, so level 7
	/// uses index 2.
	/// </summary>
	public GameObject[] startPos;
	public GameObject[] camPos;
	public GameObject tutoreialObj;
	public int[] nextEnemyCount;
	public int selectedCam;

	void OnEnable ()
	{
	
	}
	void Start ()
	{
		GameManager._instance._levelManager = this;
		CameraEffect._instance.transform.parent = camPos [selectedCam].transform;
		CameraEffect._instance.transform.localPosition = Vector3.zero;
		CameraEffect._instance.transform.localRotation = Quaternion.Euler (Vector3.zero);
		CharacterControl._instance.transform.position = startPos [StaticVariables.selectedLevel % 5].transform.position;
		CharacterControl._instance.target = startPos [StaticVariables.selectedLevel % 5].transform.position;
		CameraEffect._instance.transform.parent = null;
		// With tutoShown "false" the level activates at once alongside the tutorial; otherwise it
		// activates three seconds later.
		if (StaticVariables.tutoShown == "false") {
			levls [StaticVariables.selectedLevel % 5].SetActive (true);
		} else {
			// Invoke finds After by its name string, so renaming After breaks this.
			Invoke ("After", 3f);
		}
		if (StaticVariables.tutoShown == "false") {
			tutoreialObj.gameObject.SetActive (true);
		}
	}

	void After ()
	{
		levls [StaticVariables.selectedLevel % 5].SetActive (true);
	}
}
