/*
 * Drives one enemy that closes on the player, reacts to hits and dies. Start skins the mesh from
 * EnemyManager's texture arrays, turns the enemy to face the player and picks a random kick
 * animation. Each frame, Update first steps the enemy toward target. Then, unless it is reacting
 * or dead, Update places target distance units from the player, on the enemy's own side. GotHit,
 * called from outside, lowers health and then does one of two things. It either plays a reaction
 * that blocks further hits for half a second, or it plays a death animation and destroys the
 * object after a delay.
 */
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

public class TutoEnemyCharacter : MonoBehaviour {

	#region Variables

	public Transform player;
	private Animator _self;
	public float healthVal;
	public Vector3 target;
	/// <summary>
	/// gotHit blocks new hits in GotHit and stops the retargeting in Update until After1 clears it.
	/// </summary>
	private bool gotHit;
	private bool dead;
	public float minDistancePlayer;
	public float waitTime;
	public float canMoveBackFor;
	public float strength;
	private float currentTime;
	private HitReaction _hitReact;
	public float speed;
	/// <summary>
	/// Set once in Start, fromLeft decides which side of the player every target is placed on.
	/// </summary>
	private bool fromLeft;
	private float reachedDistance;
	/// <summary>
	/// y and z are the spawn height and depth, copied into target so the enemy's path stays on one
	/// line along x.
	/// </summary>
	private float y;
	private float z;
	private float currentMoveBack;
	private float waitTimeForEscape;
	private enemycharacterState _state;
	private bool canHitNow;
	public bool weaponIsThere;
	public MeshFilter weapon;
	public enemyType _type;
	public int selectedTextureType;
	public GameObject mainMesh;
	public GameObject extraMesh;
	public float distance;


	#endregion

	// Use this for initialization

	void OnEnable()
	{
		currentMoveBack = 0f;
	}



	void Start () {
		// weapon must be assigned even when weaponIsThere is false, since it is dereferenced
		// either way.
		weapon.gameObject.SetActive (weaponIsThere);
		healthVal = 100f;
		_self = GetComponentInChildren<Animator>();
		// selectedTextureType indexes the array for the chosen type, so it must be below that
		// array's length; for _enemy5 it also indexes the shirt array.
		switch (_type) 
		{
		case enemyType._enemy1:
			mainMesh.GetComponent<Renderer>().material.mainTexture=EnemyManager._instance._enemy1[selectedTextureType];
			break;
		case enemyType._enemy2:
			mainMesh.GetComponent<Renderer>().material.mainTexture=EnemyManager._instance._enemy2[selectedTextureType];
			if(selectedTextureType==1 || selectedTextureType==2)
			{
				extraMesh.SetActive(false);
			}
			break;
		case enemyType._enemy3:
			mainMesh.GetComponent<Renderer>().material.mainTexture=EnemyManager._instance._enemy3[selectedTextureType];
			if(selectedTextureType==2)
			{
				extraMesh.SetActive(false);
			}
			break;
		case enemyType._enemy4:
			mainMesh.GetComponent<Renderer>().material.mainTexture=EnemyManager._instance._enemy4[selectedTextureType];
			if(selectedTextureType==1)
			{
				extraMesh.SetActive(false);
			}
			break;
		case enemyType._enemy5:
			mainMesh.GetComponent<Renderer>().material.mainTexture=EnemyManager._instance._enemy5[selectedTextureType];
			extraMesh.GetComponent<Renderer>().material.mainTexture=EnemyManager._instance._enemy5Shirts[selectedTextureType];
			if(selectedTextureType==1)
			{
				extraMesh.SetActive(false);
			}
			break;
		}
		// An enemy level with the player in x counts as coming from the right and faces yaw 270.
		if (transform.position.x < player.transform.position.x) 
		{
			transform.eulerAngles=new Vector3(0f,90f,0f);
			fromLeft=true;
		} 
		else 
		{
			transform.eulerAngles=new Vector3(0f,270f,0f);
			fromLeft=false;
		}
		if (fromLeft) 
		{
			target= player.position-new Vector3(minDistancePlayer,0f,0f);
		} 
		else 
		{
			target= player.position+new Vector3(minDistancePlayer,0f,0f);
		}
		y = transform.position.y;
		z = transform.position.z;
		target.y = y;
		target.z = z;

		if (!weaponIsThere) {
			// Random.Range with ints excludes its upper bound, so unarmed enemies get kick 0 to 3
			// and armed ones 4 to 6.
			_self.SetInteger ("SelectedkickNumber", Random.Range (0, 4));
		} else {
			_self.SetInteger ("SelectedkickNumber", Random.Range (4, 7));
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Movement runs before retargeting, so this frame's step heads toward the target set in
		// the previous frame or by GotHit.
		MovePlayer ();
		if (!gotHit && !dead) {
			if(fromLeft)
			{
				target.x=player.transform.position.x-distance;
			}
			else
			{
				target.x=player.transform.position.x+distance;
			}
			target.y=y;
			target.z=z;
		}
	}

	void SetColliders(bool status)
	{
	}

	// To be called when we need to pass in the reaction
	public void GotHit(kicks _kick,float damage)
	{
		// A second hit during the half-second reaction is dropped completely, with no damage
		// applied.
		if(gotHit)
		{
			return;
		}
		currentTime = Time.time;
		gotHit = true;
		healthVal -= damage;
		// Health is compared after the subtraction: from 100, a damage of 30 leaves 70 and plays a
		// reaction, while a fourth such hit reaches -20 and kills; exactly 0 also counts as dead.
		if (healthVal > 0) {
			{
				{
					if(_kick==kicks.LegMiddle3)
					{
						_hitReact = HitReaction.OnStomockHeavy1;
					}
					else if(_kick==kicks.ToCenterPoint)
					{
						_hitReact = HitReaction.OncenterPoint;
					}
					else
					{
						_hitReact = HitReaction.OnHeadHeavy3;
					}
					        SetColliders (false);
						// The reaction enum's integer value selects the animation, so its order
						// must match the Animator's SelectedReactNumber states.
						_self.SetInteger ("SelectedReactNumber", (int)_hitReact);
						_self.SetTrigger ("React");
					CharacterControl._instance.selectedEnemyHealth=healthVal;
					if(fromLeft)
						{
							// The enemy is pushed to minDistancePlayer rather than distance; this
							// target holds because Update stops retargeting while gotHit is set.
							target.x = player.transform.position.x - minDistancePlayer;
						}
						else
						{
							target.x = player.transform.position.x + minDistancePlayer;
						}
						// After1 clears gotHit, which lets Update resume tracking the player and
						// lets further hits land.
						Invoke ("After1", 0.5f);

				}


			}
		} else {
			SetColliders (false);
			Invoke ("After2", 0.5f);
			if (_kick == kicks.BackFlipHit || _kick == kicks.FinishMoveHands) {
				_self.SetInteger ("SelectedDeadNumber", 1);
			} else if (_kick == kicks.ToCenterPoint) {
				_self.SetInteger ("SelectedDeadNumber", 2);
			} else {
				_self.SetInteger ("SelectedDeadNumber", 0);
			}
			_self.SetTrigger ("Dead");
			_self.SetBool ("Run", false);
			// dead stops all movement and retargeting for the rest of the object's life.
			dead = true;
			CharacterControl._instance.selectedEnemyHealth=0f;
			GetComponent<CharacterController> ().enabled = false;
			// A ToCenterPoint death waits 4 seconds before the object is destroyed, every other
			// death 2 seconds.
			if (_kick == kicks.ToCenterPoint) {
				Invoke ("AfterDead", 4f);
			} else {
				Invoke ("AfterDead", 2f);
			}
			if (fromLeft) {
				target.x = player.transform.position.x - (minDistancePlayer + 0.8f);
			} else {
				target.x = player.transform.position.x + (minDistancePlayer + 0.8f);
			}
		}
			target.y = y;
			target.z = z;
	}

	

	private void AfterDead()
	{
		Destroy (gameObject);
	}

	//For Back Flip 
	void After2()
	{

	}

	void After1()
	{
		gotHit=false;
	}

	void MovePlayer()
	{
		if (dead) {
			return;
		}

		// Copying the current height into target keeps height out of the distance below.
		target.y = transform.position.y;
		reachedDistance = Vector3.Distance (transform.position, target);
		// Within half a unit of target the enemy counts as arrived, and both run flags are cleared
		// with currentTime stamped; beyond it, Run plays when target lies toward the player's side
		// and BackRun when it lies away.
		if (reachedDistance > 0.5) 
		{
			if(fromLeft)
			{
			if (target.x > transform.position.x) {
				// Flags are set only when not already on, so _state and the Animator change once
				// per transition rather than every frame.
				if (!_self.GetBool ("Run")) {
					_state = enemycharacterState.run;
					_self.SetBool ("Run", true);
				}
			} else {
				if (!_self.GetBool ("BackRun")) {
					_state = enemycharacterState.run;
					_self.SetBool ("BackRun", true);
				}
			}
			}
			else
			{
				if (target.x < transform.position.x) {
					if (!_self.GetBool ("Run")) {
						_state = enemycharacterState.run;
						_self.SetBool ("Run", true);
					}
				} else {
					if (!_self.GetBool ("BackRun")) {
						_state = enemycharacterState.run;
						_self.SetBool ("BackRun", true);
					}
				}
			}

		}
		else
		{
			if (_self.GetBool ("Run")) {
				_state = enemycharacterState.idle;
				currentTime = Time.time;
				_self.SetBool ("Run",false);
			}
			if (_self.GetBool ("BackRun")) {
				_state = enemycharacterState.idle;
				currentTime = Time.time;
				_self.SetBool ("BackRun",false);
			}
		}


		float dist = speed * Time.deltaTime;
		// MoveTowards never overshoots, so with speed 4 at 60 frames per second the enemy moves at
		// most about 0.067 units per frame.
		transform.position= Vector3.MoveTowards (transform.position,target,dist);

	}



	#region  MyMethods

	public void GiveHit()
	{

	}
	#endregion


}
