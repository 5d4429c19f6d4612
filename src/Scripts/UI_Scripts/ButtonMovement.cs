/*
 * Slides a UI element into place each time it is enabled. It first shifts the element's anchored
 * position half a screen away in the chosen directions. It then tweens it back with iTween in
 * local space, over time seconds after delay.
 */
using UnityEngine;

public class ButtonMovement : MonoBehaviour
{
	//Public Veriables
	public bool xDir;
	public bool fromLeft;
	public bool yDir;
	public bool fromTop;
	public bool alphaTexture;
	public float delay;
	public float time;
	public iTween.EaseType _easeType;

	private float AddVal;
	private float xval;
	private float yval;
	private RectTransform _thisRECT;


	void OnEnable ()
	{
		_thisRECT = transform.GetComponent<RectTransform> ();

		Vector2 newVal = _thisRECT.anchoredPosition;
		if (xDir) {
			if (fromLeft) {
				// Screen.width / 2 is integer division, so an odd width loses half a pixel.
				newVal.x -= Screen.width / 2;
			} else {
				newVal.x += Screen.width / 2;
			}
		}

		if (yDir) {
			if (fromTop) {
				newVal.y -= Screen.height / 2;
			} else {
				newVal.y += Screen.height / 2;
			}
		}

		//Destination

		Vector2 pivot = _thisRECT.pivot;

		// Right or top pivots tween to half the screen size instead of the starting position; e.g.
		// a width of 1080 gives x 540.
		if (pivot.x == 1) {
			xval = Screen.width / 2;
		} else {
			xval = _thisRECT.anchoredPosition.x;
		}
		if (pivot.y == 1) {
			yval = Screen.height / 2;
		} else {
			yval = _thisRECT.anchoredPosition.y;
		}
		_thisRECT.anchoredPosition = newVal;
		iTween.MoveTo (gameObject, iTween.Hash ("x", xval, "y", yval, "easetype", _easeType, "delay", delay, "time", time, "islocal", true));

	}

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
