using UnityEngine;

public class TimerScript : MonoBehaviour {

	public static TimerScript myScript;
	public float TimerTimeInSec;
	private int min;
	private int sec;
	public UnityEngine.UI.Text Text_Time;
	void Awake ()
	{
		myScript = this;
		DontDestroyOnLoad (this);

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		TimerTimeInSec += Time.deltaTime;
		min = Mathf.CeilToInt (TimerTimeInSec) / 60; //Divide by 60 to get the total minutes
		sec = Mathf.CeilToInt (TimerTimeInSec) % 60; //Use the euclidean division for the seconds.
	}
}
