/*
 * Moves a boat along its own x axis each frame, sends it back to a restart point when it passes
 * local z 0.4, and lets the player ride it. A Player trigger entry counts only while flag is armed
 * and the GUI window is not current. On such an entry the player's parent object and the main
 * camera become children of the boat and GameManager flags are set. The boat then dips once while
 * Update pulls the player toward a fixed local point. Exiting returns camera control to
 * CameraMovement and starts wait, which re-arms boarding at once; after 0.5 s wait resets the
 * parent's tag and, if nobody boarded meanwhile, clears CurrentWaterBoatFather. A boat named
 * InitialBoat is destroyed 15 s after Start.
 */
using UnityEngine;
using System.Collections;

public class WaterBoat : MonoBehaviour
{
    /// <summary>
    /// Parent object of the player's collider, moved under this boat on boarding. It is null until
    /// the first boarding and keeps its reference after the player leaves.
    /// </summary>
    GameObject ColliderParent;
    /// <summary>
    /// True from boarding until centering ends or the player exits; Update only pulls the player
    /// while it is set.
    /// </summary>
    bool StartMovingPlayerInMid;
    /// <summary>
    /// Restart point for the wrap. Start overwrites any inspector value, forcing z to -0.32, or
    /// -40.32 for InitialBoat.
    /// </summary>
    public Vector3 InitialPos;

    /// <summary>
    /// Dip state set on boarding. JumpFlag makes Update call Jump each frame, InitialJumpPos is the
    /// boat's local position at boarding, LastJumpPos lies 0.16 below it, and JumpDown marks the
    /// rising half.
    /// </summary>
    bool JumpFlag;
    Vector3 InitialJumpPos;
    Vector3 LastJumpPos;
    bool JumpDown;
    /// <summary>
    /// Boarding arm. It is cleared on boarding so further entries are ignored, and wait sets it
    /// again after the player exits.
    /// </summary>
    public bool flag = true;
    /// <summary>
    /// The inspector value is kept except in lanes whose grandparent is Waters36 or Waters33, where
    /// Start sets 15.
    /// </summary>
    public float Speed = 11.5f;
    // Use this for initialization
    void Start()
    {
        InitialPos = transform.localPosition;
        InitialPos.z = -0.32f;
        if(this.name == "InitialBoat")
        {
            StartCoroutine(DestroyThis());
            InitialPos.z = -40.32f;
        }
        // Requires the boat to have both a parent and a grandparent; the grandparent's name
        // selects the faster speed.
        if(this.transform.parent.transform.parent.name == "Waters36" || this.transform.parent.transform.parent.name == "Waters33")
        {
            Speed = 15.0f;
        }
    }

    IEnumerator DestroyThis()
    {
        yield return new WaitForSeconds(15f);
        // Unparent the camera and a riding player first, or Destroy takes them down with the boat.
        Camera.main.transform.parent = null;
        // Only a player still parented to this boat is moved. ColliderParent keeps its reference
        // after the player leaves, so the parent check tells the two cases apart.
        if (ColliderParent != null && ColliderParent.transform.parent == this.transform)
            ColliderParent.transform.parent = GameManager.instance.PlayerParent.transform;
        Destroy(this.gameObject);
    }

    void OnTriggerEnter(Collider coll)
    {
        // Only a Player-tagged collider boards, and only while flag is armed and the GUI window is
        // not current.
        if (flag && GameManager.instance.CurrentWindowName != "GUI")
        {
            if (coll.gameObject.tag == "Player")
            {
                GameManager.instance.FixedBoat = false;
                flag = false;
                SoundManager.instance.PlayWaterLogSound();
                GameManager.instance.StartMovingPlayerInBoat = true;
                // The collider's transform must have a parent. That parent, not the collider, is
                // re-parented, so the whole player object rides along.
                ColliderParent = coll.transform.parent.gameObject;
                ColliderParent.transform.parent = this.gameObject.transform;
                Camera.main.transform.parent = this.transform;
                // The boat's parent keeps the DontCollideWithPlayer tag until wait resets it to
                // Untagged after the player exits.
                this.transform.parent.tag = "DontCollideWithPlayer";

                GameManager.instance.CurrentWindowName = "WaterBoat";
                Debug.Log("Scale:" + coll.transform.localScale + coll.gameObject.name);
                StartMovingPlayerInMid = true;
                GameManager.instance.LeftStop = true;
                GameManager.instance.RightStop = true;

                // Jump's thresholds are absolute local y values, so this 0.16 dip is sized for a
                // boat sitting near y 0.
                InitialJumpPos = this.transform.localPosition;
                LastJumpPos = InitialJumpPos + Vector3.up * -0.16f;
                JumpFlag = true;

                Camera.main.GetComponent<CameraMovement>().MoveCamera = false;
                GameManager.instance.iSTravellingWater = true;
            }
        }
    }

    void Update()
    {
        // Translate moves along the boat's own x axis, but the wrap test reads localPosition.z, so
        // it relies on the boat's x axis pointing along the parent's z. Example: Speed 11.5 and
        // smoothDeltaTime 0.02 move the boat 0.23 units this frame.
        transform.Translate(new Vector3 (Time.smoothDeltaTime * Speed, 0, 0));
        if(transform.localPosition.z >= 0.4f)
        {
            // Resetting to InitialPos also restores Start's y, undoing whatever is left of a dip.
            // For InitialBoat the reset sends it to z -40.32.
            transform.localPosition = InitialPos;
        }
        
        if(JumpFlag)
        {
            Jump();
        }

        if (StartMovingPlayerInMid && GameManager.instance.StartMovingPlayerInBoat)
        {
            // Each Lerp closes smoothDeltaTime × 5.5 of the gap, which is 11% at 0.02. So x 0.3
            // becomes 0.3 − 0.2116 × 0.11 ≈ 0.2767.
            ColliderParent.transform.localPosition = Vector3.Lerp(ColliderParent.transform.localPosition, new Vector3(0.08839496f, ColliderParent.transform.localPosition.y, ColliderParent.transform.localPosition.z), Time.smoothDeltaTime * 5.5f);
            ColliderParent.transform.localPosition = Vector3.Lerp(ColliderParent.transform.localPosition, new Vector3(ColliderParent.transform.localPosition.x, ColliderParent.transform.localPosition.y, 0.02459573f), Time.smoothDeltaTime * 5.5f);
            // The stop window [-0.004, 0.005] lies below the 0.0246 z target, so centering ends
            // only while z climbs through it from below. If the player starts above it, the pull
            // continues until exit clears StartMovingPlayerInMid.
            if (ColliderParent.transform.localPosition.z >= -0.004f)
            {
                if (ColliderParent.transform.localPosition.z <= 0.005f)
                {

                    StartMovingPlayerInMid = false;
                }
            }
        }
    }

    void Jump()
    {
        // Worked dip from boarding y 0: y falls toward -0.16 until it drops below -0.09. JumpDown
        // is then set and y rises toward 0 until it passes -0.05, where the dip ends with y near
        // -0.05.
        if(transform.localPosition.y >= -0.09 && !JumpDown)
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, LastJumpPos.y, transform.localPosition.z), Time.smoothDeltaTime * 5f);
        else if(transform.localPosition.y <= -0.05)
        {
            JumpDown = true;
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, InitialJumpPos.y, transform.localPosition.z), Time.smoothDeltaTime * 5f);
        }
        else
        {
            JumpFlag = false;
            JumpDown = false;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        // Runs for any collider, not only the player. Camera control is handed back with TargetX
        // set to the camera's current local x.
        if (GameManager.instance.CurrentWindowName != "GUI")
        {
            Camera.main.GetComponent<CameraMovement>().MoveCamera = true;
            Camera.main.GetComponent<CameraMovement>().TargetX = Camera.main.transform.localPosition.x;
        }
        if (coll.gameObject.tag == "Player")
        {
            // Records the grandparent's name. wait clears it 0.5 s later unless a new boarding
            // cleared flag in the meantime.
            GameManager.instance.CurrentWaterBoatFather = this.transform.parent.transform.parent.name;
            StartCoroutine(wait());
            StartMovingPlayerInMid = false;
        }
    }

    IEnumerator wait()
    {
        // Re-armed before the delay, so the player can board again immediately.
        flag = true;
        yield return new WaitForSeconds(0.5f);
        if (flag)
        {
            GameManager.instance.CurrentWaterBoatFather = string.Empty;
        }
        // The tag is reset after the delay even if the player boarded again during it.
        this.transform.parent.tag = "Untagged";
    }
}
