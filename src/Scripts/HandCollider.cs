/*
 * Handles trigger contacts of fist and foot colliders. On the player's limbs (enemy false),
 * touching an "Enemy"-tagged collider plays sounds and spawns hit and score effects. It then
 * reports the hit to GameManager and to the struck EnemyCharacter. On enemy limbs it reacts to
 * "Block" or "Player" contacts with a 0.8 s lockout, and in multiplayer it only tells the
 * character whether the contact's name contains "Player".
 */
using UnityEngine;

public class HandCollider : MonoBehaviour
{

	public bool enemy;
	public bool leg;
	CharacterControl _character;
	public EnemyCharacter _enemyChar;
	bool gotHit;
	/// <summary>
	/// Static and shared by every collider: the next player hit that lands uses the special effect
	/// and then clears the flag.
	/// </summary>
	public static bool specialHit;

	// Use this for initialization
	void Start ()
	{
		//Getting reference for the code
		if (!enemy) {
			_character = transform.GetComponentInParent<CharacterControl> ();
		} else {
			_enemyChar = transform.GetComponentInParent<EnemyCharacter> ();

		}


	}

	void OnTriggerEnter (Collider _obj)
	{
		if (!StaticVariables.multiPlayerGame) {
			if (!enemy) {
				// The root tag check ignores contacts with the fighter's own body.
				if (_obj.tag != gameObject.transform.root.tag && _obj.tag == "Enemy") {
					Vector3 newpos = transform.position;
					if (!leg) {
						newpos.z = CharacterControl._instance.transform.position.z - .5f;

		
						AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.Hit1);

						AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.enemyReaction1);
					} else {
						// The sign of the rotation's quaternion y picks the side, placing the kick
						// effect 1 unit left or right of the character.
						if (CharacterControl._instance.transform.rotation.y < 0) {
							newpos.x = CharacterControl._instance.transform.position.x - 1f;
						} else {
							newpos.x = CharacterControl._instance.transform.position.x + 1f;
						}
						newpos.z = CharacterControl._instance.transform.position.z - .5f;



						AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.kick1);

						AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.enemyReaction2);
					}
					///enemy hit
					if (!specialHit) {
						Instantiate (GameManager._instance._hitParticle1, newpos, Quaternion.identity);
					} else {
						Instantiate (GameManager._instance._specialHitEffect, newpos, Quaternion.identity);
						specialHit = false;
					}
					Instantiate (GameManager._instance.scorePopUpeffect, newpos, Quaternion.identity);

					//Update Veriables
					GameManager._instance.currentHits++;
					GameManager._instance.IncreaseScore (leg);
					_obj.GetComponent<EnemyCharacter> ().GotHit (_character.selectedKick, _character.damage);
				}
			} else {
				// gotHit blocks repeats until After runs 0.8 s later, so one swing registers once.
				if (!gotHit && _obj.tag != gameObject.transform.root.tag) {
                    
					if (_obj.tag == "Block") {
						gotHit = true;
						Invoke ("After", 0.8f);
                        
						Instantiate (GameManager._instance._hitParticle1, transform.position, Quaternion.identity);
					}
					if (_obj.tag == "Player") {
						
						AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.gotHit);
						gotHit = true;
						Invoke ("After", 0.8f);
						Instantiate (GameManager._instance._hitParticle, transform.position, Quaternion.identity);
						_enemyChar.GiveHit ();
                        
					}
				}
			}
		} else {
			// Contacts with this collider's own root object are ignored.
			if (_obj.transform != transform.root.transform) {
				if (_obj.name.Contains ("Player")) {
					_character.GotHitMultiPlayer (true);
				} else {
					_character.GotHitMultiPlayer (false);
				}

			}
			
		}
	}
	void After ()
	{
		gotHit = false;
	}
}
