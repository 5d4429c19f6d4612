/*
 * Turns raw touches into discrete gestures for CharacterControl each frame. When a touch begins,
 * its start time and position are recorded. When it ends, a move longer than minSwipeDist and
 * quicker than maxSwipeTime becomes a left, right, up or down swipe, and an up or down swipe also
 * turns the character toward the screen half where the finger lifted. A touch held still near its
 * start sends a tap for its screen half. No touches are read once the level is completed or
 * failed, or while the UI check below claims them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeScript : MonoBehaviour {

	//For Swipe
	private Vector2 fingerStartPos = Vector2.zero;
	private float fingerStartTime = 0.0f;
	private bool isSwipe = false;
	/// <summary>
	/// Distances are in screen pixels, because they are compared with differences of
	/// Touch.position, and times are seconds of Time.time.
	/// </summary>
	private float minSwipeDist = 10.0f;
	private float maxSwipeTime = 0.5f;

	// Update is called once per frame
	void Update () 
	{
		if (GameManager._instance._state == gameState.levelCompleted || GameManager._instance._state == gameState.levelFailed) {
			return;
		}
		// Handle native touch events
		if (Input.touchCount > 0)         
		{
			foreach (Touch touch in Input.touches) 
			{
				// Touches the UI check claims are skipped entirely, so their Began never records a
				// start either.
				if (!IsPointerOverGameObject (touch.fingerId)) 
				{
					switch (touch.phase) 
					{
					case TouchPhase.Began:
						/* this is a new touch */
						isSwipe = true;
						fingerStartTime = Time.time;
						fingerStartPos = touch.position;
						break;

					case TouchPhase.Canceled:
						/* The touch is being canceled */
						isSwipe = false;
						break;

					case TouchPhase.Ended:

						float gestureTime = Time.time - fingerStartTime;
						float gestureDist = (touch.position - fingerStartPos).magnitude;

						if (gestureDist > minSwipeDist && isSwipe && gestureTime < maxSwipeTime)
						{
							Vector2 direction = touch.position - fingerStartPos;
							Vector2 swipeType = Vector2.zero;
							// The larger axis wins, and a tie such as (20, 20) counts as vertical;
							// Mathf.Sign returns 1 for zero, so swipeType is always a unit vector
							// on one axis.
							if (Mathf.Abs (direction.x) > Mathf.Abs (direction.y)) {
								// the swipe is horizontal:
								swipeType = Vector2.right * Mathf.Sign (direction.x);
							} else {
								swipeType = Vector2.up * Mathf.Sign (direction.y);
							}
							if (swipeType.x != 0.0f)
							{
								if(swipeType.x > 0.0f)
								{
									if(swipeType.y > 0.0f)
									{
										CharacterControl._instance.upAlso = true;
									}
									CharacterControl._instance.TakeInputSwipe(swipes.right);
								}
								else
								{
									if(swipeType.y > 0.0f)
									{
										CharacterControl._instance.upAlso = true;
									}
									CharacterControl._instance.TakeInputSwipe(swipes.left);
								}
									
							}

							if (swipeType.y != 0.0f )
							{
								if(swipeType.y > 0.0f)
								{

									CharacterControl._instance.TakeInputSwipe(swipes.up);
									// Screen.width/2 is integer division, so on a 1081-pixel-wide
									// screen the split falls at x 540; the left half turns the
									// character to yaw -90 and the right half to yaw 90.
									if(touch.position.x < Screen.width/2)
									{
										CharacterControl._instance.transform.rotation= Quaternion.Euler (new Vector3(0f,-90f,0f));
									}
									else
									{
										CharacterControl._instance.transform.rotation=Quaternion.Euler (new Vector3 (0f,90f,0f)); 
									}
								}
								else
								{
									CharacterControl._instance.TakeInputSwipe(swipes.down);
									if(touch.position.x < Screen.width/2)
									{
										CharacterControl._instance.transform.rotation= Quaternion.Euler (new Vector3(0f,-90f,0f));
									}
									else
									{
										CharacterControl._instance.transform.rotation=Quaternion.Euler (new Vector3 (0f,90f,0f)); 
									}
								}
							}
						}
						break;
					case TouchPhase.Stationary:
						// Stationary is reported on each frame the finger stays still, so a held
						// tap keeps sending tapLeft or tapRight on every such frame.
						gestureTime = Time.time - fingerStartTime;
						gestureDist = (touch.position - fingerStartPos).magnitude;
						if (gestureDist < minSwipeDist) {
							// A touch exactly on the centre column matches neither branch and
							// sends nothing.
							if(touch.position.x < Screen.width/2)
							{
								CharacterControl._instance.TakeInputSwipe(swipes.tapLeft);
							}
							else if(touch.position.x > Screen.width/2)
							{
								CharacterControl._instance.TakeInputSwipe(swipes.tapRight);
							}
						}

						break;

					}
				}
			}
		}
	}

	/// <summary>
	/// Claims a touch only when it is over a UI object and the current EventSystem also has a
	/// selected object.
	/// </summary>
	private bool IsPointerOverGameObject(int fingerId) 
	{
		EventSystem eventSystem = EventSystem.current;
		return (eventSystem.IsPointerOverGameObject (fingerId) && eventSystem.currentSelectedGameObject != null);
	}
}
