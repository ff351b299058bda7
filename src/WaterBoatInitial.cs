/*
 * Boat variant that disables the rider's Animator on boarding and does not play the water sound or
 * set StartMovingPlayerInBoat. The object name sets the direction. InitialBoatOppo moves with
 * negative speed and ends at local z -0.95; any other name ends at 0.95. Boarding, the dip, the
 * centering pull and exit follow the WaterBoat pattern, but with a wider stop box. Boarding is
 * re-armed only 2.1 s after exit.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Boat that runs once across the lane at speed 25 and is destroyed at the far end instead of
/// wrapping; a player still riding it is first put back under PlayerParent with the camera freed.
/// </summary>
public class WaterBoatInitial : MonoBehaviour
{
    /// <summary>
    /// Parent of the player's collider while riding. Update checks that it is still a child of this
    /// boat before handing it back to PlayerParent.
    /// </summary>
    GameObject ColliderParent;
    /// <summary>
    /// Set on boarding; cleared by the centering box test or on player exit.
    /// </summary>
    bool StartMovingPlayerInMid;
    public Vector3 InitialPos;

    bool JumpFlag;
    Vector3 InitialJumpPos;
    Vector3 LastJumpPos;
    bool JumpDown;

    /// <summary>
    /// Boarding arm. Unlike the other boats, it is re-armed only when wait finishes, 2.1 s after
    /// exit.
    /// </summary>
    public bool flag = true;
    /// <summary>
    /// Negated in Start for InitialBoatOppo, which also decides which z limit ends the run.
    /// </summary>
    float Speed = 25f;
    // Use this for initialization
    void Start()
    {
        InitialPos = transform.localPosition;
        InitialPos.z = -0.95f;
        if(this.gameObject.name == "InitialBoatOppo")
        {
            Speed *= -1.0f;
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (flag && GameManager.instance.CurrentWindowName != "GUI")
        {
            if (coll.gameObject.tag == "Player")
            {
                GameManager.instance.FixedBoat = false;
                ColliderParent = coll.transform.parent.gameObject;
                // The collider's GameObject must carry an Animator. It is disabled here and
                // nothing in this class enables it again.
                coll.gameObject.GetComponent<Animator>().enabled = false;
                ColliderParent.transform.parent = this.gameObject.transform;
                Camera.main.transform.parent = this.transform;
                this.transform.parent.tag = "DontCollideWithPlayer";
                GameManager.instance.CurrentWindowName = "WaterBoat";
                Debug.Log("Scale:" + coll.transform.localScale + coll.gameObject.name);
                flag = false;
                StartMovingPlayerInMid = true;
                GameManager.instance.LeftStop = true;
                GameManager.instance.RightStop = true;

                InitialJumpPos = this.transform.localPosition;
                // Shallower dip than WaterBoat: 0.1 below the boarding height.
                LastJumpPos = InitialJumpPos + Vector3.up * -0.1f;
                JumpFlag = true;
                Camera.main.GetComponent<CameraMovement>().MoveCamera = false;
                GameManager.instance.iSTravellingWater = true;
            }
        }
    }

    void Update()
    {
        // Example: Speed 25 and smoothDeltaTime 0.02 move the boat 0.5 units along its own x axis
        // this frame; InitialBoatOppo moves −0.5.
        transform.Translate(new Vector3(Time.smoothDeltaTime * Speed, 0, 0));
        // Each end test is tied to one name, so a boat never matches the limit meant for the other
        // direction.
        if (transform.localPosition.z <= -0.95f && this.name == "InitialBoatOppo")
        {
            if (ColliderParent != null && ColliderParent.transform.parent == this.transform)
            {
                Camera.main.transform.parent = null;
                ColliderParent.transform.parent = GameManager.instance.PlayerParent.transform;
            }
            // Destroy takes effect at the end of the frame, so Jump and the centering pull below
            // still run once in this Update.
            Destroy(this.gameObject);
        }

        if(transform.localPosition.z >= 0.95f && this.name != "InitialBoatOppo")
        {
            if (ColliderParent != null && ColliderParent.transform.parent == this.transform)
            {
                Camera.main.transform.parent = null;
                ColliderParent.transform.parent = GameManager.instance.PlayerParent.transform;
            }
            Destroy(this.gameObject);
        }
        if(JumpFlag)
        {
            Jump();
        }

        if (StartMovingPlayerInMid)
        {
            // The x pull uses 0.05 × smoothDeltaTime, which is 0.1% of the gap per frame at 0.02,
            // so x barely moves. z is pulled toward 0.2 at 2.5 × smoothDeltaTime.
            ColliderParent.transform.localPosition = Vector3.Lerp(ColliderParent.transform.localPosition, new Vector3(0.08839496f, ColliderParent.transform.localPosition.y, ColliderParent.transform.localPosition.z), Time.smoothDeltaTime * 0.05f);
            ColliderParent.transform.localPosition = Vector3.Lerp(ColliderParent.transform.localPosition, new Vector3(ColliderParent.transform.localPosition.x, ColliderParent.transform.localPosition.y, 0.2f), Time.smoothDeltaTime * 2.5f);
            // Stops once both x and z lie in [-0.4, 0.5]. Example with x already inside and
            // smoothDeltaTime 0.02: z 0.7 becomes 0.7 − 0.5 × 0.05 = 0.675, and z drops below 0.5
            // after about ten frames.
            if(ColliderParent.transform.localPosition.x >= -0.4f && ColliderParent.transform.localPosition.x <= 0.5f && ColliderParent.transform.localPosition.z >= -0.4f && ColliderParent.transform.localPosition.z <= 0.5f)
            {
                StartMovingPlayerInMid = false;
            }
        }
    }

    void Jump()
    {
        // Worked dip from boarding y 0: y is drawn toward -0.1 at 15 × smoothDeltaTime (30% at
        // 0.02) until it is below -0.09. JumpDown is then set and y returns toward 0 until it
        // rises above -0.01.
        if(transform.localPosition.y >= -0.09 && !JumpDown)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, LastJumpPos.y, transform.localPosition.z), Time.smoothDeltaTime * 15f);
        }
        else if(transform.localPosition.y <= -0.01)
        {
            JumpDown = true;
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, InitialJumpPos.y, transform.localPosition.z), Time.smoothDeltaTime * 15f);
        }
        else
        {
            JumpFlag = false;
            JumpDown = false;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        // Only a player exit starts wait and stops the centering pull.
        if (coll.gameObject.tag == "Player")
        {
            StartCoroutine(wait());
            StartMovingPlayerInMid = false;
        }
        // Camera control is returned on every exit, whatever collider left and even in the GUI
        // window.
        Camera.main.GetComponent<CameraMovement>().MoveCamera = true;
        Camera.main.GetComponent<CameraMovement>().TargetX = Camera.main.transform.localPosition.x;
    }

    IEnumerator wait()
    {
        // The parent stays tagged and boarding stays disarmed for the full 2.1 s after exit.
        yield return new WaitForSeconds(2.1f);
        this.transform.parent.tag = "Untagged";
        flag = true;
    }
}
