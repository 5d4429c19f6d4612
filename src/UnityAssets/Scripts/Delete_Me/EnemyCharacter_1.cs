/*
 * Awake stores this component in a static field, and Start writes 20 under the PlayerPrefs key
 * given by playerprefsStrings.unlockedLevls.
 */
using UnityEngine;

public class Delit : MonoBehaviour {

    public static Delit myScript;
    // Use this for initialization
    void Awake () {
        myScript = this;
	}
	
	void Start () {
        PlayerPrefs.SetInt(playerprefsStrings.unlockedLevls.ToString(), 20);
	}
	void Update () {
	
	}
}
