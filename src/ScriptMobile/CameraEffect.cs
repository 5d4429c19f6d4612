/*
 * Follows target from an offset yOffset above and distance behind it, rolled about Z by rotZVal,
 * while always looking at a point lookOffset above the target. The follow factor starts at 0.1 and
 * grows by 0.5 per second until it passes 1, so the camera moves slowly for its first seconds.
 * Other scripts steer it by writing yOffset, distance, rotZVal and camDistanceVal.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour
{

    public static CameraEffect _instance;
    public Transform target;
    public float yOffset;
    public float distance;
    public float yVelocity = 0.0f;
    public float smooth;
    public float valVelocity;
    public float lookOffset;
    public float valVelocity1;
    public float rotateYVal;
    public float camDistanceVal;
    public float rotZVal;
    private float speedOfCamMovement;

    // Use this for initialization
    private void OnEnable()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    private void OnDisable()
    {
        if (_instance != null)
        {
            _instance = null;
        }
    }

    private void Start()
    {

        speedOfCamMovement = 0.1f;

    }

    // Update is called once per frame
    void Update()
    {
        rotateYVal = Mathf.PingPong(Time.time, 4.0f);
        // camDistanceVal eases back to 0 over about 0.6 seconds after any bump; rotateYVal bounces
        // between 0 and 4 over time.
        camDistanceVal = Mathf.SmoothDamp(camDistanceVal, 0.0f, ref valVelocity, 0.6f);
        if (speedOfCamMovement < 1)
            speedOfCamMovement += Time.deltaTime * 0.5f;
        Vector3 pos = target.position;
        // With yOffset 4, distance 0 and rotZVal 0, the offset is 4 units straight up. With
        // yOffset 0, distance 1 and rotZVal 180, the vector (0,0,-1) lies on the Z axis and is
        // unchanged by the roll.
        pos += Quaternion.Euler(0, 0, rotZVal) * new Vector3(0, yOffset, -distance);
        // Each frame closes a fraction deltaTime × speed of the remaining gap, so motion slows as
        // the camera nears its goal.
        transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * speedOfCamMovement);
        transform.LookAt(target.position + new Vector3(0, lookOffset, 0.0f));

    }

    public void CametaEffectShake()
    {
    }
}
