/*
 * Keeps one persistent audio object that scripts reach through the static _instance set in Awake.
 * ChangeSound swaps the clip on the AudioSource of the same object and plays it looping, so Awake
 * must have run before any call.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static AudioManager _instance;
	public AudioSource _camAudio;

	public AudioClip SelectionBg;
	public AudioClip MenuBg;
	public AudioClip playArea;
	public AudioClip Hit1;
	public AudioClip kick1;
	public AudioClip enemyReaction1;
	public AudioClip enemyReaction2;
	public AudioClip flipHit;
	public AudioClip enemyDie;
	public AudioClip enemyWithWeapon;
	public AudioClip enemyHit1;
	public AudioClip heroDie;
	public AudioClip gotHit;
	public AudioClip levelCompleted;
	public AudioClip levelFial;

	AudioSource _bgAudio;

	void Awake ()
	{
		_instance = this;
		DontDestroyOnLoad (gameObject);
		_bgAudio = GetComponent<AudioSource> ();
	}

	public void ChangeSound (AudioClip clip)
	{
		_bgAudio.clip = clip;
		_bgAudio.loop = true;
		_bgAudio.Play ();
	}
}
