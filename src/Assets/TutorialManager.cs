/*
 * Runs the step-by-step tutorial prompts, registering itself with GameManager and showing the
 * first prompt two seconds after start. Each ShowTuto call turns the private counter into a
 * direcctionForTuto value, sets the arrow, its rotation and the prompt text, then advances the
 * counter. ClearTextAndImage is called from outside once a step is done; it hides the prompt and
 * schedules the next ShowTuto a second later. When the counter reaches 7, the completion flag is
 * saved and After plays two closing messages before handing control to EnemyManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TutorialManager : MonoBehaviour {

	#region Variables

	/// <summary>
	/// The step currently being asked of the player, kept so other code can compare input against
	/// it.
	/// </summary>
	public direcctionForTuto _direction;
	/// <summary>
	/// Counts the steps already shown and is cast directly to direcctionForTuto, so the enum's
	/// order decides the step order.
	/// </summary>
	private int number;
	public Image _arrow;
	public Image _textBoard;
	public string[] texts;
	public Text textTuto;
	public GameObject perfectBoard;
	/// <summary>
	/// Static, so it is shared by every instance; it is false while a prompt waits and true once
	/// ClearTextAndImage runs.
	/// </summary>
	public static bool tutoDone;

	#endregion

	// Use this for initialization
	void Start () {
		GameManager._instance._tutoManager = this;
		Invoke ("ShowTuto", 2f);
	}

	/// <summary>
	/// Shows two closing messages one second apart on scaled time, then clears the board and calls
	/// EnemyManager.SetNext.
	/// </summary>
	IEnumerator After()
	{
		textTuto.text = "Training Completed";
		_textBoard.enabled = true;
		yield return new WaitForSeconds (1f);
		textTuto.text = "Lets Start Fight!!! ";
			_textBoard.enabled = true;
		yield return new WaitForSeconds (1f);
		textTuto.text = string.Empty;
		_textBoard.enabled = false;
		EnemyManager._instance.SetNext();

	}

	public void ShowTuto()
	{
		Debug.Log (number);
		// Completion check comes before the switch, so a counter of 7 never gets cast to an enum
		// value.
		if(number==7)
		{

			StaticVariables.tutoShown="true";
			// Saved as the text "true" rather than a bool, matching the string default that
			// UnlockSetter seeds.
			PlayerPrefs.SetString(playerprefsStrings.tutoComplete.ToString(),"true");
			// Started by name, so renaming After would silently stop the closing sequence.
			StartCoroutine("After");
			_arrow.enabled=false;
			return;
		}
		// A counter value that matches no case shows nothing but still advances.
		switch ((direcctionForTuto)number) {
		case direcctionForTuto.tap:
				_direction=direcctionForTuto.tap;
				_arrow.enabled=false;
				tutoDone=false;
				textTuto.text="Tap On Screen Right To Hit";
				_textBoard.enabled=true;
			break;
		case direcctionForTuto.left:
				_direction=direcctionForTuto.left;
				_arrow.enabled=true;
				_arrow.transform.rotation= Quaternion.Euler (new Vector3(0f,0f,0f));
				textTuto.text="Swipe Left";
				tutoDone=false;

				_textBoard.enabled=true;
			break;
		case direcctionForTuto.leftUp:
			_direction=direcctionForTuto.leftUp;
			_arrow.enabled=true;
				_arrow.transform.rotation= Quaternion.Euler (new Vector3(0f,0f,-45f));
			textTuto.text="Swipe LeftUp";
			tutoDone=false;

			_textBoard.enabled=true;
			break;
		case direcctionForTuto.right:
				_direction=direcctionForTuto.right;
				_arrow.enabled=true;
					_arrow.transform.rotation= Quaternion.Euler (new Vector3(0f,180f,0f));
				textTuto.text="Swipe Right";
				tutoDone=false;

				_textBoard.enabled=true;
			break;

		case direcctionForTuto.rightUp:
			_direction=direcctionForTuto.rightUp;
			_arrow.enabled=true;
				_arrow.transform.rotation= Quaternion.Euler (new Vector3(0f,0f,-125f));
			textTuto.text="Swipe RightUp";
			tutoDone=false;

			_textBoard.enabled=true;
			break;
		case direcctionForTuto.up:
			_direction=direcctionForTuto.up;
			_arrow.enabled=true;
				_arrow.transform.rotation= Quaternion.Euler (new Vector3(0f,0f,-90f));
			textTuto.text="Swipe Up";
			tutoDone=false;

			_textBoard.enabled=true;
			break;

		case direcctionForTuto.tapLeft:
			_direction=direcctionForTuto.tapLeft;
			_arrow.enabled=false;
			tutoDone=false;
			textTuto.text="Tap On Screen Left To Hit";
			_textBoard.enabled=true;
			// Unlike the other steps, this one also asks EnemyManager to set up its tutorial
			// opponent.
			EnemyManager._instance.SetNextTuto();
			break;
		}
		number++;

	}

	public void ClearTextAndImage()
	{
		tutoDone = true;
		_arrow.enabled = false;
		textTuto.text = string.Empty;
		_textBoard.enabled = false;

		// One second delay before the next prompt; each completed step calls ShowTuto once,
		// advancing the counter by one.
		Invoke ("ShowTuto", 1f);
	}



}
