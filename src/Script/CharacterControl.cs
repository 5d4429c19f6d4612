/*
 * Drives the player's fighter. Each frame it eases time scale back to normal unless a pause, exit
 * or story panel is showing, and picks the enemy struck by a line cast toward lineCastTarget. It
 * turns keyboard and mouse input into swipes and slides the body toward target. TakeInputSwipe is
 * the shared entry for every input: it rotates the fighter, switches hand or leg colliders, hands
 * a kick number to the Animator, nudges target through MovePlayer, and then blocks further swipes
 * until swipeTimeVal. When one enemy remains and a single hit of damage would empty its health, a
 * slowed finishing move with camera changes replaces the normal kick.
 */
using UnityEngine;

public class CharacterControl : MonoBehaviour
{
    /// <summary>
    /// Set by whichever instance is enabled first, and cleared only by that same instance on
    /// disable, so a second enabled copy never replaces it.
    /// </summary>
    public static CharacterControl _instance;

    /// <summary>
    /// Found among the children in Start; every kick, reaction and death plays through this
    /// Animator's triggers and the SelectedkickNumber integer.
    /// </summary>
    public Animator _self;

    /// <summary>
    /// While true, TakeInputSwipe drops all input; Update clears it once Time.time passes
    /// swipeTimeVal.
    /// </summary>
    public bool takenSwipe;
    Vector3 val;
    /// <summary>
    /// Time at which the current swipe lock ends: three seconds after Start, then Time.time plus
    /// waitTimetoHit after each accepted swipe.
    /// </summary>
    float swipeTimeVal;
    float enemyDistance;

    void OnEnable()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        // While forMobile stays true, Update skips its keyboard and mouse branch, so swipes reach
        // this class only through calls to the public TakeInputSwipe.
        StaticVariables.forMobile = true;
    }

    void OnDisable()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    void Start()
    {
        // Both collider pairs start off; a later swipe turns one pair on, and it stays on until
        // another swipe switches it.
        SetColliders(false, false);
        _self = GetComponentInChildren<Animator>();
        playerhealthVal = 100.0f;
        // After runs once, three seconds in, which matches the initial swipe lock set two lines
        // below.
        Invoke("After", 3.0f);
        takenSwipe = true;
        swipeTimeVal = Time.time + 3.0f;

        if (showIntro)
            _self.SetTrigger("ShowIntro");

    }

    private void After()
    {
        // tutoShown is a string flag: any value other than "false" allows hitting at once, while
        // "false" (tutorial pending) delays it one more second through AfterSomeTime.
        if (StaticVariables.tutoShown != "false")
        {
            canHit = true;
        }
        else
        {
            Invoke("AfterSomeTime", 1.0f);
        }

        // Adds four times the current strength to the inspector damage value, once per Start; for
        // example, damage 10 with strength 3 becomes 22. The finisher checks in TakeInputSwipe
        // compare enemy health against this total.
        damage += (GameManager._instance.currentStrength * 4);
    }

    private void AfterSomeTime()
    {
        canHit = true;
    }
    
    /// <summary>
    /// Enables or disables the hand pair and the leg pair independently. Start turns both off,
    /// left, right and up turn on only the legs, taps turn on only the hands, and down leaves them
    /// untouched.
    /// </summary>
    void SetColliders(bool hands,bool legs)
    {
        if (hands)
        {
            handCollider1.SetActive(true);
            handCollider2.SetActive(true);            
        }
        else
        {
            handCollider1.SetActive(false);
            handCollider2.SetActive(false);   
        }

        if (legs)
        {            
            legCollider1.SetActive(true);            
            legCollider2.SetActive(true);            
        }
        else
        {            
            legCollider1.SetActive(false);
            legCollider2.SetActive(false);
        }
    }

    public float selectedEnemyHealth;
    public bool isMineControl;

    public GameObject handCollider1;
    public GameObject handCollider2;

    public GameObject legCollider1;
    public GameObject legCollider2;

    public float speed;
    public float damage;
    public Vector3 target;
    public Transform lineCastTarget;
    /// <summary>
    /// Only the dead value is tested here; once Dead sets it, Update and GotHit return immediately.
    /// </summary>
    public playercharacterState _state;

    public kicks selectedKick;
    public float waitTimetoHit;

    /// <summary>
    /// Set true only in multiplayer when the line cast hits something, and cleared when it hits
    /// nothing; while it is true, MovePlayer leaves target unchanged.
    /// </summary>
    bool somethingisThere;

    bool canHit;

    public float playerhealthVal;

    /// <summary>
    /// Velocity state that Mathf.SmoothDamp carries between frames for the time-scale ease.
    /// </summary>
    public float tVelocity;


    /// <summary>
    /// Marks the next swipe as the raised variant; E and R set it, and TakeInputSwipe resets it
    /// after a swipe is accepted.
    /// </summary>
    public bool upAlso;
    public bool showIntro;

    void Update()
	{		
        // A dead fighter stops everything below, including the time-scale ease and movement toward
        // target.
        if (_state == playercharacterState.dead)
        {
            return;
        }

        // With none of the three panels active, time scale eases toward 1 over about two seconds,
        // which also undoes the 0.5 slow motion that a finisher sets; any open panel freezes time
        // at 0.
        if (!GameManager._instance._uiManager.pauseUi.activeInHierarchy && !GameManager._instance._uiManager.exitUi.activeInHierarchy && !GameManager._instance._uiManager.storyUi.activeInHierarchy)
        {
            Time.timeScale = Mathf.SmoothDamp(Time.timeScale, 1f, ref tVelocity, 2.0f);            
        }
        else
        {
            Time.timeScale = 0f;
        }

        // Releases the swipe lock once its time has passed.
        if (Time.time > swipeTimeVal)
        {
            takenSwipe = false;
        }

		RaycastHit hit;
		// Casts from the fighter to lineCastTarget. If the first collider hit is tagged Enemy and
		// is not already the selected enemy, it becomes EnemyManager's selected enemy.
		if (Physics.Linecast(transform.position, lineCastTarget.position, out hit))
		{
			if (hit.transform.tag == "Enemy" && EnemyManager._instance.selectedEnemy.gameObject != hit.transform.gameObject)
			{
				EnemyManager._instance.selectedEnemy = hit.transform.gameObject.GetComponent<EnemyCharacter>();
			}

            if (StaticVariables.multiPlayerGame)
            {
                somethingisThere = true;
            }
			
		}
        else
        {
            somethingisThere = false;
        }
       
		if (!StaticVariables.forMobile && isMineControl)
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				TakeInputSwipe(swipes.left);
			}
			if (Input.GetKeyDown(KeyCode.RightArrow))
			{
				TakeInputSwipe(swipes.right);
			}
			if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				TakeInputSwipe(swipes.down);
			}
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				TakeInputSwipe(swipes.up);
			}

            // E and R raise upAlso before sending left or right, so the kick becomes SpecialLegUp
            // instead of LegMiddle3.
            if (Input.GetKeyDown(KeyCode.E))
            {
                upAlso = true;
                TakeInputSwipe(swipes.left);
            }

            if(Input.GetKeyDown(KeyCode.R))
            {
                upAlso = true;
                TakeInputSwipe(swipes.right);
            }

			if (Input.GetMouseButtonDown(0))
			{
                // Clicks left of the middle become tapLeft and the rest become tapRight. With a
                // width of 1080 the split is at 540: a click at x 539 is tapLeft and one at x 540
                // is tapRight.
                if (Input.mousePosition.x < Screen.width / 2)
				{
					TakeInputSwipe(swipes.tapLeft);
				}
				else
				{
					TakeInputSwipe(swipes.tapRight);
				}
			}
		}

		// Moves toward target at speed units per second without overshooting, so each MovePlayer
		// nudge is walked off over several frames.
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, target, step);
    }

    void SetControlValue(bool value)
    {
        isMineControl = value;
    }



    public void TakeInputSwipe(swipes swipe)
    {
        if (_state == playercharacterState.dead && canHit)
        {
            return;
        }
        // A swipe during an active lock is lost, not queued.
        if (takenSwipe)
        {
            return;
        }

        // tutoHere is true only while the tutorial flag is "false" and a tutorial manager exists;
        // each case then accepts only the direction the tutorial expects. Once tutoDone is set
        // during the tutorial, every swipe is ignored.
        bool tutoHere = StaticVariables.tutoShown == "false" && GameManager._instance._tutoManager;
        if (tutoHere && TutorialManager.tutoDone == true )
        {
            return;
        }

        switch (swipe)
		{

            // Crouch only fires its trigger and does not set waitTimetoHit, so the lock that
            // follows reuses the previous swipe's wait time.
            case swipes.down:
            {
                _self.SetTrigger("Crouch");
            }
                break;
        
			case swipes.left:
			{
                if (tutoHere)
                {
                    if (GameManager._instance._tutoManager._direction == direcctionForTuto.left)
                    {
                        GameManager._instance._tutoManager.ClearTextAndImage();
                    }
                    else if (GameManager._instance._tutoManager._direction == direcctionForTuto.leftUp)
                    {
                        if (upAlso)
                        {

                            GameManager._instance._tutoManager.ClearTextAndImage();
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    { 
                        return;
                    }
                    
                }
                SetColliders(false, true);
				transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
                // The finisher applies only when the selected enemy's health is above zero, within
                // one hit of damage, and it is the last enemy. For example, health 20 against
                // damage 22 with one enemy qualifies; health 0 does not.
                if (selectedEnemyHealth <= damage && selectedEnemyHealth > 0.0f && EnemyManager._instance._enemies.Count == 1) {
                    // A finisher locks input for two seconds, halves time scale, pushes the enemy
                    // back and raises the camera.
                    waitTimetoHit = 2.0f;
					MovePlayer(-0.2f);
					selectedKick = kicks.BackFlipHit;	
                    HandCollider.specialHit = true;
                    Time.timeScale = 0.5f;
                    // The fighter keeps its -90 facing only when the enemy came from the left;
                    // otherwise it is turned to 90.
                    if (EnemyManager._instance.selectedEnemy.fromLeft) { }
                    else
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                    }
					EnemyManager._instance.selectedEnemy.MoveBack(1.4f);
					_self.SetInteger("SelectedkickNumber", (int)selectedKick);
                    print("Here");
                    CameraEffect._instance.yOffset = 4.0f;
                    CameraEffect._instance.distance = 0.0f;
                }
                else
                {
                    // A normal leg kick locks input for half a second, steps the fighter 0.1 and
                    // spawns the left leg particle.
                    waitTimetoHit = 0.5f;
                    MovePlayer(-0.1f);
                    if (upAlso)
                    {
						selectedKick = kicks.SpecialLegUp;
                    }
                    else
                    {
						selectedKick = kicks.LegMiddle3;
                    }
					
					_self.SetInteger("SelectedkickNumber", (int)selectedKick);
                    Instantiate(GameManager._instance._legLeftParticle, GameManager._instance.particlePosForLeg.transform.position, Quaternion.identity);
                }
                // The kick number is set before this trigger fires, so the Hit transition reads
                // the new value.
                _self.SetTrigger("Hit");

            }
                break;
        
			case swipes.right:
			{
                if (tutoHere)
                {
                    if (GameManager._instance._tutoManager._direction == direcctionForTuto.right)
                    {
                        GameManager._instance._tutoManager.ClearTextAndImage();
                    }
                    else if (GameManager._instance._tutoManager._direction == direcctionForTuto.rightUp)
                    {
                        if (upAlso)
                        {
                            GameManager._instance._tutoManager.ClearTextAndImage();
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                    
                }
                SetColliders(false, true);
				// Mirrors the left case: the fighter faces 90, steps in the positive direction and
				// spawns the right particle.
				transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                if (selectedEnemyHealth <= damage && selectedEnemyHealth > 0.0f && EnemyManager._instance._enemies.Count == 1)
                {
					
					waitTimetoHit = 2.0f;
					MovePlayer(0.2f);
					selectedKick = kicks.BackFlipHit;					
                    HandCollider.specialHit = true;
                    Time.timeScale = 0.5f;
                    if (EnemyManager._instance.selectedEnemy.fromLeft)
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
                    }
					EnemyManager._instance.selectedEnemy.MoveBack(1.4f);
					_self.SetInteger("SelectedkickNumber", (int)selectedKick);
                    print("Here");
                    // The right finisher also rolls the camera 180° about Z through rotZVal, and
                    // CameraEffect applies that roll to its offset; the left finisher leaves
                    // rotZVal as it was.
                    CameraEffect._instance.yOffset = 0.0f;
                    CameraEffect._instance.distance = 1.0f;
                    CameraEffect._instance.rotZVal = 180f;

                }
                else
                {
					waitTimetoHit = 0.5f;
					MovePlayer(0.1f);
                    if (upAlso)
                    {
						selectedKick = kicks.SpecialLegUp;
                    }
                    else
                    {
						selectedKick = kicks.LegMiddle3;
                    }
					_self.SetInteger("SelectedkickNumber", (int)selectedKick);
                    Instantiate(GameManager._instance._legRightParticle, GameManager._instance.particlePosForLeg.transform.position, Quaternion.identity);
				}
			    _self.SetTrigger("Hit");
        }
				break;
        
			case swipes.tapLeft:
			{
                if (tutoHere)
                {
                    if (GameManager._instance._tutoManager._direction == direcctionForTuto.tapLeft)
                    {
                        GameManager._instance._tutoManager.ClearTextAndImage();
                    }
                    else
                    {
                        return;
                    }
                    
                }
                // Taps use only the hand colliders; the finisher variant is FinishMoveHands, and
                // the normal variant is HandSpecialMiddle.
                SetColliders(true, false);
				transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
                if (selectedEnemyHealth <= damage && selectedEnemyHealth > 0.0f && EnemyManager._instance._enemies.Count == 1)
                {
					waitTimetoHit = 2.0f;
					MovePlayer(0.2f);
                    if (EnemyManager._instance.selectedEnemy.fromLeft)
                    {
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                    }
					EnemyManager._instance.selectedEnemy.MoveBack(1.4f);
					
					selectedKick = kicks.FinishMoveHands;
                    HandCollider.specialHit = true;
                    Time.timeScale = 0.5f;
                    print("Here");
                    CameraEffect._instance.yOffset = 4.0f;
                    CameraEffect._instance.distance = 0.0f;

                }
                else
                {
					waitTimetoHit = 0.5f;
					MovePlayer(-0.1f);

					selectedKick = kicks.HandSpecialMiddle;
				}
                // Both tap branches share this kick number and trigger.
                _self.SetInteger("SelectedkickNumber", (int)selectedKick);
                _self.SetTrigger("Hit");

            }
				break;
        
			case swipes.tapRight:
			{
                // The facing is set before the tutorial check, so a rejected tap still turns the
                // fighter.
                transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                if (tutoHere)
                {
                    if (GameManager._instance._tutoManager._direction == direcctionForTuto.tapRight)
                    {
                        GameManager._instance._tutoManager.ClearTextAndImage();
                    }
                    else
                    {
                        return;
                    }
                    
                }
                SetColliders(true, false);
				
                if (selectedEnemyHealth <= damage && selectedEnemyHealth > 0.0f && EnemyManager._instance._enemies.Count == 1)
                {
                    Debug.Log(Vector3.Distance(transform.position, EnemyManager._instance.selectedEnemy.transform.position));
					waitTimetoHit = 2.0f;
					MovePlayer(-0.2f);

                    if (EnemyManager._instance.selectedEnemy.fromLeft)
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
                    }
                    else
                    {
                    }
					EnemyManager._instance.selectedEnemy.MoveBack(1.4f);
					selectedKick = kicks.FinishMoveHands;
                    HandCollider.specialHit = true;
                    Time.timeScale = 0.5f;
                    print("Here");
                    CameraEffect._instance.yOffset = 0.0f;
                    CameraEffect._instance.distance = 1.0f;
                    CameraEffect._instance.rotZVal = 180f;

                }
                else
                {
					waitTimetoHit = 0.5f;
					MovePlayer(0.1f);

					selectedKick = kicks.HandSpecialMiddle;
				}
                _self.SetInteger("SelectedkickNumber", (int) selectedKick);
                _self.SetTrigger("Hit");
        }
				break;
        
			case swipes.up:
			{
                if (tutoHere)
                {
                    if (GameManager._instance._tutoManager._direction == direcctionForTuto.up)
                    {
                        GameManager._instance._tutoManager.ClearTextAndImage();
                    }
                    else
                    {
                        return;
                    }
                    
                }
                // Up has no finisher branch and no upAlso variant: it always uses ToCenterPoint
                // with a one-second lock.
                SetColliders(false, true);
				waitTimetoHit = 1.0f;
				MovePlayer(0.1f);

				selectedKick = kicks.ToCenterPoint;
				_self.SetInteger("SelectedkickNumber", (int)selectedKick);
				_self.SetTrigger("Hit");
            }
				break;
        }

        // Only accepted swipes reach here; the lock length is the wait time chosen above, for
        // example 0.5 seconds for a normal kick or 2 for a finisher.
        if (!takenSwipe)
        {
			swipeTimeVal = Time.time + waitTimetoHit;
			takenSwipe = true;
        }
        // Clears the raised flag so that it applies to one accepted swipe only.
        upAlso = false;

        if (StaticVariables.multiPlayerGame && isMineControl)
        {
            // In multiplayer, only the locally controlled fighter forwards its swipe to any
            // SendSwipeDetail handler on this object.
            SendMessage("SendSwipeDetail", swipe);

        }

    }


    public void GotHit(int val)
    {
        if (_state == playercharacterState.dead)
        {
            return;
        }

        // Damage is divided by the shield using integer division, so 25 with shield 3 gives 8; a
        // shield of 0 passes the full value through.
        int hitval = 0;
        if (GameManager._instance.currentShield != 0)
        {
            hitval = val / (GameManager._instance.currentShield);

        }
        else
        {
            hitval = val;
        }
        playerhealthVal -= hitval;
        // The health bar fill is health over 100; for example, 58 health gives 0.58.
        GameManager._instance._uiManager.playerHealth.fillAmount = playerhealthVal / 100.0f;
        print(playerhealthVal + "playerhealthVal");
        // At 15 or below, Levelfaildvideo is called and no React trigger fires; above 15, the
        // React animation plays.
        if (playerhealthVal <= 15.0f)
        {
            GameManager._instance.Levelfaildvideo();
        }
        else if (playerhealthVal <= 0.0f)
        {
            Dead();
            GameManager._instance.OnLevelFail();
        }
        else
        { 
        _self.SetTrigger("React");
        }
    }


    /// <summary>
    /// Shifts only target.x by val, and Update walks the body there; nothing changes while
    /// somethingisThere is true.
    /// </summary>
    void MovePlayer(float val)
    {
        
        if (!somethingisThere)
        {
            target.x += val;
        }
    }

    /// <summary>
    /// Plays the death sound, then sets the dead state, which stops Update and GotHit on later
    /// frames.
    /// </summary>
    public void Dead()
    {
        AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.heroDie);	
        _state = playercharacterState.dead;
		_self.SetTrigger("Dead");
    }

    public void GotHitMultiPlayer(bool fromServer)
    {
        UIManagerMultiPlayer._instance.SetHealth(fromServer);
    }

    public void OnPunch()
    {
        if (!StaticVariables.multiPlayerGame)
        {
            // CameraEffect eases camDistanceVal back to 0 over about 0.6 seconds, so each punch
            // gives a brief bump.
            CameraEffect._instance.camDistanceVal += 0.5f;
        }

    }

    /// <summary>
    /// Disables this object's CharacterController; StartCollider turns it back on.
    /// </summary>
    public void StopCollider()
    {
        GetComponent<CharacterController>().enabled = false;
    }

    public void StartCollider()
    {
        GetComponent<CharacterController>().enabled = true;
    }
}
