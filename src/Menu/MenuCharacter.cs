using UnityEngine;

public class MenuCharacter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Onjump() {
		// Detached first so the tween's world-space target isn't shifted by parent movement.
		transform.parent = null;
	
		iTween.MoveTo(gameObject, iTween.Hash("x",  -2.29f , "y",30 ,"z", 16.5f, "time", 0.5, "easeType", iTween.EaseType.linear));
	}
	void HitParticleOnFlipHit() {
		MenuManager._instance.HitParticles();
	}
}
