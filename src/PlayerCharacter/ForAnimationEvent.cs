/*
 * Animation events call these public methods, which switch the shared CharacterControl instance's
 * object between the Block and Player tags, turn its collider on, and pass punch timing to it.
 */
using UnityEngine;

public class ForAnimationEvent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnColliderOff()
    {
        CharacterControl._instance.gameObject.tag = "Block";

    }

    public void OnColliderOn()
    {
        CharacterControl._instance.gameObject.tag = "Player";
        CharacterControl._instance.GetComponent<Collider>().enabled = true;
    }

    public void OnPunch()
    {
        CharacterControl._instance.OnPunch();
    }
    public void SwipeFalse()
    {
    }

}
