/*
 * Drives one melee enemy. Start skins it from EnemyManager's texture and weapon tables, turns it
 * toward the player and registers it in EnemyManager._enemies. Every Update first steps it toward
 * its target point through MovePlayer, but only the enemy that EnemyManager.selectedEnemy points
 * to closes in and attacks through StartAttack; the others keep re-aiming at a waiting distance
 * from the player. GotHit lowers health and plays a reaction or, at zero or below, a death
 * sequence: half a second later the enemy leaves the list, and later its material fades, it is
 * destroyed and the saved kill counts are updated. The target field is the shared state that
 * Start, Update, GotHit, StartAttack and MovePlayer all write or read, with y and z locked to the
 * spawn values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class EnemyCharacter : MonoBehaviour {
    public Transform player;
    private Animator _self;
    public float healthVal;
    public Vector3 target;
    private bool gotHit, dead=false;
    /// <summary>
    /// Standoff gap on x kept from the player when attacking or reacting; Start, GotHit and
    /// StartAttack place the target this far away on the enemy's own side.
    /// </summary>
    public float minDistancePlayer;
    public float waitTime;
    public float canMoveBackFor;
    public float strength;
    private float currentTime;
    public BoxCollider handcollider1,handCollider2;
   private HitReaction _hitReact;
    public float speed;
    public bool fromLeft;
    /// <summary>
    /// y and z are the spawn height and depth, copied into target so movement happens only along x;
    /// currentMoveBack counts retreats and waitTimeForEscape stamps the time of the last one.
    /// </summary>
    private float reachedDistance, y,z,currentMoveBack,waitTimeForEscape;
    enemycharacterState _state;
    private bool canHitNow;
    public bool weaponIsThere;
    public MeshFilter weapon;
    public enemyType _type;
    public int selectedTextureType;
    public GameObject mainMesh,extraMesh;
    /// <summary>
    /// Waiting gap on x used by enemies that are not selected and as the retreat point;
    /// EnemyCreator sets it, and Start forces it to 4 while tutoShown is "false".
    /// </summary>
    public float distance;
    private Material mat;
    /// <summary>
    /// Resets the retreat counter each time the object is enabled, so the canMoveBackFor budget in
    /// StartAttack starts over.
    /// </summary>
    private void OnEnable()
    {
        currentMoveBack = 0;
    }

    public int selectedWeapon;
	// Use this for initialization
	void Start () {
        if (StaticVariables.tutoShown == "false")
            distance = 4;

        weapon.gameObject.SetActive(weaponIsThere);
        // Random.Range with int bounds excludes the upper bound, so an armed enemy draws weapon
        // index 0 to 4, replacing any value set beforehand.
        if (weaponIsThere)
            selectedWeapon = Random.Range(0, 5);

        healthVal = 100;
        _self = GetComponentInChildren<Animator>();
        // Reading .material gives this renderer its own material instance, so the texture swap and
        // the later fade affect only this enemy.
        mat = mainMesh.GetComponent<Renderer>().material;
        weapon.mesh = EnemyManager._instance.weaponMeshes[selectedWeapon];
        switch (_type)
        {
            case enemyType._enemy1:mat.mainTexture = EnemyManager._instance._enemy1[selectedTextureType];
                break;
            case enemyType._enemy2: mat.mainTexture = EnemyManager._instance._enemy2[selectedTextureType];
                // Some texture choices hide the extra mesh, e.g. an _enemy2 with texture 1 or 2
                // shows only the main mesh.
                if (selectedTextureType == 1 || selectedTextureType == 2)
                    extraMesh.SetActive(false);
                break;
            case enemyType._enemy3: mat.mainTexture = EnemyManager._instance._enemy3[selectedTextureType];
                if (selectedTextureType == 2)
                    extraMesh.SetActive(false);
                break;
            case enemyType._enemy4: mat.mainTexture = EnemyManager._instance._enemy4[selectedTextureType];
                if (selectedTextureType == 1)
                    extraMesh.SetActive(false);
                break;
            case enemyType._enemy5: mat.mainTexture = EnemyManager._instance._enemy5[selectedTextureType];
                extraMesh.GetComponent<Renderer>().material.mainTexture = EnemyManager._instance._enemy5Shirts[selectedTextureType];
                if (selectedTextureType == 1)
                    extraMesh.SetActive(false); 
                break;
            default:
                break;
        }
      

        // An enemy left of the player turns to 90 degrees and approaches in +x; one on the right
        // turns to 270 and approaches in -x.
        if (transform.position.x < player.transform.position.x)
         {
        transform.eulerAngles = new Vector3(0, 90, 0);
          fromLeft = true;
         }
        else
        {
            transform.eulerAngles = new Vector3(0, 270, 0); 
            fromLeft = false;
        }

        // The first target is minDistancePlayer short of the player on the enemy's side, e.g.
        // player at x=10, gap 1.5, enemy from the left: target x=8.5.
        if(fromLeft)
        target = player.position - new Vector3(minDistancePlayer, 0, 0);
        else
            target = player.position + new Vector3(minDistancePlayer, 0, 0);
        y = transform.position.y;
        z = transform.position.z;
        target.y = y;
        target.z = z;
        // Registering here is what lets EnemyManager pick this enemy as selectedEnemy.
        EnemyManager._instance._enemies.Add(this);
        // The kick animation index is 0 to 3 unarmed and 4 to 6 armed, since the int range
        // excludes its upper bound.
        if(!weaponIsThere)
        _self.SetInteger("SelectedkickNumber", Random.Range(0, 4));
        else
            _self.SetInteger("SelectedkickNumber", Random.Range(4, 7));
    }
	
	// Update is called once per frame
	void Update () {
       
      
        // Movement runs before the selection check, so every enemy, selected or not, keeps walking
        // toward its current target.
        MovePlayer();
        // An enemy that is not selected only tracks the player at the waiting distance and skips
        // all attack logic.
        if(EnemyManager._instance.selectedEnemy != this)
        {
            if(!gotHit && !dead)
            {
                if(fromLeft)
                {
                    target.x = player.transform.position.x - distance;
                }
                else
                {
                    target.x = player.transform.position.x + distance;
                }
                target.y = y;
                target.z = z;
            }
            return;
        }

        if (!gotHit && !dead)
        {
            // Within 2 units the selected enemy tries to attack; farther away it closes to
            // minDistancePlayer only once its state is readytoHitPlayer.
            float dist = Vector3.Distance(player.transform.position, transform.position);
            if (dist < 2.0f)
            {
                if (healthVal > 0)
                {
                    StartAttack();
                }
            }
            else
            {
                if (_state == enemycharacterState.readytoHitPlayer)
                {
                    if (fromLeft)
                    {
                        target.x = player.transform.position.x - minDistancePlayer;
                    }
                    else
                    {
                        target.x = player.transform.position.x + minDistancePlayer;
                    }
                    target.y = y;
                    target.z = z;
                }
            }
            // An idle enemy becomes ready to attack once 3 seconds have passed since its last
            // retreat; waitTimeForEscape starts at 0, so without a retreat this holds as soon as 3
            // seconds of game time have gone by.
            if (_state == enemycharacterState.idle)
            {

                if (waitTimeForEscape + 3f < Time.time)
                {

                    _state = enemycharacterState.readytoHitPlayer;
                    currentTime = Time.time;
                }
            }
        }
    }
    /// <summary>
    /// Hand colliders are enabled only for an attack and disabled on any hit, so an enemy that is
    /// reacting or dying cannot land a blow.
    /// </summary>
    void SetColliders(bool status)
    {
        handcollider1.enabled = status;
        handCollider2.enabled = status;
    }
    /// <summary>
    /// Calls while gotHit is true are ignored entirely, so no damage is applied.
    /// </summary>
    public void GotHit(kicks _kick, float damage)
    {
        if (gotHit)
            return;
       
        currentTime = Time.time;
        healthVal -= damage;
        // A survivor picks its reaction from the kick: LegMiddle3 maps to the stomach reaction,
        // ToCenterPoint to its own, and every other kick to the head reaction, e.g. 100 health hit
        // for 30 leaves 70 and plays the head reaction for an unlisted kick.
        if (healthVal > 0)
        {

            if (_kick == kicks.LegMiddle3)
                _hitReact = HitReaction.OnStomockHeavy1;
            else if (_kick == kicks.ToCenterPoint)
                _hitReact = HitReaction.OncenterPoint;
            else
                _hitReact = HitReaction.OnHeadHeavy3;
            SetColliders(false);
            _self.SetInteger("SelectedReactNumber", (int)_hitReact);
            _self.SetTrigger("React");
            // Keeps the player's display of the selected enemy's health in step with this enemy.
            CharacterControl._instance.selectedEnemyHealth = healthVal;
            if (fromLeft)
            {
                target.x = player.transform.position.x - minDistancePlayer;
            }
            else
            {
                target.x = player.transform.position.x + minDistancePlayer;

            }

        }
        else
        {
            SetColliders(false);
            // After2 runs half a second later to drop this enemy from the list and select the next
            // one, before AfterDead starts the fade.
            Invoke("After2",0.5f);
            AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.enemyDie);
            // The death animation index is 1 for BackFlipHit and FinishMoveHands, 2 for
            // ToCenterPoint and 0 otherwise.
            if(_kick == kicks.BackFlipHit || _kick == kicks.FinishMoveHands)
            _self.SetInteger("SelectedDeadNumber", 1);
            else if (_kick == kicks.ToCenterPoint)
            _self.SetInteger("SelectedDeadNumber", 2);
            else
                _self.SetInteger("SelectedDeadNumber", 0);
                _self.SetTrigger("Dead");
            _self.SetBool("Run", false);
            // Setting dead stops MovePlayer and the attack logic in Update; disabling the
            // CharacterController removes its collision.
            dead = true;
            CharacterControl._instance.selectedEnemyHealth = 0;
            GetComponent<CharacterController>().enabled = false;
            
           // ToCenterPoint deaths wait 4 seconds before the fade begins, all other deaths 2.
           if(_kick== kicks.ToCenterPoint)
                Invoke("AfterDead",4);
            else
                Invoke("AfterDead", 2);

            if (fromLeft)
            {
                target.x = player.transform.position.x - (minDistancePlayer+0.8f);
            }
            else
            {
                target.x = player.transform.position.x + (minDistancePlayer + 0.8f);
                 
            }

        }
        target.y = y;
        target.z = z;
    }
    /// <summary>
    /// The transparent shader is needed for the alpha written by changeAlpha to show.
    /// </summary>
    public void AfterDead()
    {
        mat.shader = Shader.Find("Transparent/Diffuse");
        StartCoroutine("changeAlpha");
    }

    IEnumerator changeAlpha()
    {

        float val = 1.0f;
        // Alpha drops by twice the frame time, so the fade lasts about half a second, e.g. about
        // 30 frames at 60 fps.
        while(val > 0)
        {
            mat.color = new Color(0.5f, 0.5f, 0.5f,val);
            val -= Time.deltaTime*2;
            yield return null;
        }
        // Destroy takes effect at the end of the frame, so the kill counting below still runs.
        Destroy(gameObject);
        // _enemy5 kills count toward the fat-enemy total and all other types toward the normal
        // total; each total is saved to PlayerPrefs and triggers its achievement call only when it
        // reaches exactly 50.
        if (_type != enemyType._enemy5)
        {
            StaticVariables.currentNormalEnemyDead++;
            PlayerPrefs.SetInt(playerprefsStrings.normalEnemyDeadCount.ToString(), StaticVariables.currentNormalEnemyDead);
            if(StaticVariables.currentNormalEnemyDead == 50)
            {
                ForAds._instance.Achivement10Call();
            }
        }
        else
        {
            StaticVariables.currentFatEnemyDead++;
            PlayerPrefs.SetInt(playerprefsStrings.FatEnemyDeadCount.ToString(), StaticVariables.currentFatEnemyDead);
            if (StaticVariables.currentFatEnemyDead == 50)
            {
                ForAds._instance.Achivement9Call();
            }
        }
 
    }
    /// <summary>
    /// Removing this enemy first makes SetNext choose among the remaining ones, or complete the
    /// level when none are left.
    /// </summary>
    public void After2()
    {
        EnemyManager._instance._enemies.Remove(this);
        EnemyManager._instance.SetNext();
    
    }
    void After1()
    {
        gotHit = false;
    }
    /// <summary>
    /// Places the enemy Dis units from the player on its own side and sets dead, which stops
    /// further movement and attack logic.
    /// </summary>
    public void MoveBack(float Dis)
    {
        if(fromLeft)
        {
            transform.position = player.transform.position  - new Vector3(Dis, 0, 0);
        }
        else
        {
            transform.position = player.transform.position + new Vector3(Dis, 0, 0);
        }
        dead = true;
    }
  
    /// <summary>
    /// Moves the enemy toward target along x at speed units per second, switching Run or BackRun by
    /// whether the target lies toward or away from the player.
    /// </summary>
    void MovePlayer()
    {
        if (dead)
            return;
        // Copying the current height into target keeps any vertical offset out of the distance
        // check.
        target.y = transform.position.y;
        reachedDistance = Vector3.Distance(transform.position, target);
        // Beyond 0.5 units the enemy runs; the GetBool checks make the state and animator change
        // only on the frame it starts running.
        if (reachedDistance > 0.5)
        {
            if(fromLeft)
            {
                if (target.x > transform.position.x)
                {
                    if (!_self.GetBool("Run"))
                    {
                        _state = enemycharacterState.run;
                        _self.SetBool("Run", true);
                    }
                }
                else
                {
                    if (!_self.GetBool("BackRun"))
                    {
                        _state = enemycharacterState.run;
                        _self.SetBool("BackRun", true);
                    }
                }
            }
            else
            {
                if (target.x < transform.position.x)
                {
                    if (!_self.GetBool("Run"))
                    {
                        _state = enemycharacterState.run;
                        _self.SetBool("Run", true);
                    }
                }
                else
                {
                    if (!_self.GetBool("BackRun"))
                    {
                        _state = enemycharacterState.run;
                        _self.SetBool("BackRun", true);
                    }
                }
            }
        }
        else
        {
            // On arrival both run flags are cleared and the enemy turns idle, restarting
            // currentTime.
            if (_self.GetBool("Run"))
            {
                _state = enemycharacterState.idle;
                currentTime = Time.time;
                _self.SetBool("Run", false);

            }
            if (_self.GetBool("BackRun"))
            {
                _state = enemycharacterState.idle;
                currentTime = Time.time;
                _self.SetBool("BackRun", false);

            }
        }
        float distCovered = speed * Time.deltaTime;
        // MoveTowards never overshoots, so the enemy stops exactly on target; e.g. speed 3 at 0.02
        // s per frame covers 0.06 units.
        transform.position = Vector3.MoveTowards(transform.position, target, distCovered);
    }
   
	/// <summary>
	/// Runs every frame while the selected enemy is within 2 units. It attacks when health is above
	/// 50, when it has used up its canMoveBackFor retreats or when a retreat has set canHitNow;
	/// otherwise it retreats to the waiting distance.
	/// </summary>
	void StartAttack()
    {
        if (GameManager._instance._state == gameState.levelFailed)
        {
            return;
        }
        if (healthVal > 50 || currentMoveBack >= canMoveBackFor || canHitNow)
        {
            if (_state != enemycharacterState.hitting && _state != enemycharacterState.run && healthVal > 0)
            {

                if (CharacterControl._instance._state != playercharacterState.dead)
                {
                    // While tutoShown is "false" no Hit trigger is sent, though the colliders and
                    // the state still switch to hitting.
                    if (StaticVariables.tutoShown != "false")
                    {
                        _self.SetTrigger("Hit");
                    }
                    }
                SetColliders(true);
                if (fromLeft)
                {
                    target = player.position - new Vector3(minDistancePlayer, 0, 0);
                }
                else
                {
                    target = player.position + new Vector3(minDistancePlayer, 0, 0);
                }
               
                _state = enemycharacterState.hitting;
                currentTime = Time.time;
            }

           
            // After waitTime seconds in hitting, the enemy returns to idle and regains readiness
            // only through the 3-second check in Update.
            if (currentTime + waitTime < Time.time)
            {
                if (_state == enemycharacterState.hitting)
                {
                    canHitNow = false;
                    currentTime = Time.time;
                    _state = enemycharacterState.idle;
                }
            }
         
        }
        else
        {
            // Example: health 40, canMoveBackFor 2 and no retreats yet, so the enemy retreats,
            // currentMoveBack becomes 1 and canHitNow is set, making its next close approach an
            // attack.
            if (currentMoveBack < canMoveBackFor)
            {

                waitTimeForEscape = Time.time;
                    currentTime = Time.time;
                if (fromLeft)
                {
                    // The target comparison keeps the retreat from being counted again on later
                    // frames once the target already sits at the waiting distance.
                    if (target.x != player.transform.position.x - distance)
                    {
                        currentMoveBack++;
                        canHitNow = true;
                        // A retreat may hand the selection to another enemy, which
                        // SetNextFromEnemy does only when more than 3 enemies remain.
                        EnemyManager._instance.SetNextFromEnemy();
                        currentTime = Time.time;
                        target.x = player.transform.position.x - distance;

                    }
                }
                else
                {
                    if (target.x != player.transform.position.x + distance)
                    {
                        currentMoveBack++;
                        canHitNow = true;
                        EnemyManager._instance.SetNextFromEnemy();
                        currentTime = Time.time;
                        target.x = player.transform.position.x + distance;

                    }
                }

            }
        }
    }

  
    /// <summary>
    /// Plays the armed or unarmed hit sound and passes strength to the player as an int, dropping
    /// any fraction, e.g. 12.7 deals 12.
    /// </summary>
    public void GiveHit()
    {
        if(weaponIsThere)
        {
            AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.enemyWithWeapon);

        }
        else
        {
            AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.enemyHit1);
        }
        CharacterControl._instance.GotHit((int)strength);

    }

}
