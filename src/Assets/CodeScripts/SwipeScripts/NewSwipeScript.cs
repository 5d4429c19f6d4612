using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class NewSwipeScript : MonoBehaviour
{
    private class GetCardinalDirections
    {
        public static readonly Vector2 Up = new Vector2(0, 1);
        public static readonly Vector2 Down = new Vector2(0, -1);
        public static readonly Vector2 Right = new Vector2(1, 0);
        public static readonly Vector2 Left = new Vector2(-1, 0);

        public static readonly Vector2 UpRight = new Vector2(1, 1);
        public static readonly Vector2 UpLeft = new Vector2(-1, 1);
        public static readonly Vector2 DownRight = new Vector2(1, -1);
        public static readonly Vector2 DownLeft = new Vector2(-1, -1);
    }

    Vector2 _firstPressPos;
    Vector2 _secondPressPos;
    Vector2 _currentSwipe;

    public float MinswipesLength = 5f;

    public static swipes swipeDirection;




    void Update ()
    {
        DetectSwipes ();
    }

    public void DetectSwipes()
    {

        if (GameManager._instance._state == gameState.levelCompleted || GameManager._instance._state == gameState.levelFailed)
            return;

        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch (0);

            if (t.phase == TouchPhase.Began)
            {
                _firstPressPos = t.position;
            }

            if (t.phase == TouchPhase.Ended)
                {
                    _secondPressPos = t.position;

                    _currentSwipe = _secondPressPos - _firstPressPos;


                    if (_currentSwipe.magnitude < MinswipesLength)//Swipe length                   
                    {
                        if (t.position.x > Screen.width / 2)
                        {
                            swipeDirection = swipes.tapRight;

                        }
                        else
                        {
                            swipeDirection = swipes.tapLeft;
                        }

                    CharacterControl._instance.TakeInputSwipe(swipeDirection);


                    return;
                    }



                    _currentSwipe.Normalize ();


                if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Up) > 0.5f) //up or right or left 
                    {
                        if (_currentSwipe.x > 0.5)
                        {
                            CharacterControl._instance.upAlso = true;
                            swipeDirection = swipes.right;

                        }
                        else if (_currentSwipe.x < -0.5)
                        {
                            CharacterControl._instance.upAlso = true;
                            swipeDirection = swipes.left;
                        }
                        else
                        {
                            swipeDirection = swipes.up;
                        }

                    CharacterControl._instance.TakeInputSwipe(swipeDirection);
                    CharacterControl._instance.upAlso = false;


                    return;

                   
                    }


                if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Down) > 0.25f)
                    {
                        swipeDirection = swipes.down; 
                    CharacterControl._instance.TakeInputSwipe(swipeDirection);


                    return;

                    }
                if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Left) > 0.25f)
                    {
                        swipeDirection = swipes.left; 
                    CharacterControl._instance.TakeInputSwipe(swipeDirection);

                    return;

                    }
                if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Right) > 0.25f)
                    {
                        swipeDirection = swipes.right; 
                    CharacterControl._instance.TakeInputSwipe(swipeDirection);

                    return;

                    }
                }
                 
        }
    }

}
