/*
 * Handles a boat that does not travel. A Player entry counts while flag is armed and the GUI
 * window is not current. It parents the player's parent object to the boat, sets FixedBoat, and
 * starts a dip while Update pulls the player toward a fixed local point. The camera is not
 * re-parented; only CameraMovement.MoveCamera is paused on boarding and resumed on exit. Exiting
 * records the grandparent's name in CurrentWaterBoatFather, and wait re-arms boarding and clears
 * that name 0.5 s later.
 */
using UnityEngine;
using System.Collections;

public class WaterBoatFixed : MonoBehaviour
{
    /// <summary>
    /// Parent of the player's collider, re-parented under this boat on boarding and not moved back
    /// on exit.
    /// </summary>
    GameObject ColliderParent;
    bool StartMovingPlayerInMid;
    Vector3 InitialPos;

    /// <summary>
    /// Dip state. InitialJumpPos takes the boat's x and z but a fixed y of 0.0055, and LastJumpPos
    /// is 0.0184 lower, at y -0.0129.
    /// </summary>
    bool JumpFlag;
    Vector3 InitialJumpPos;
    Vector3 LastJumpPos;
    bool JumpDown;
    /// <summary>
    /// Boarding arm, cleared on boarding and set again at the start of wait.
    /// </summary>
    public bool flag = true;
    // Use this for initialization
    void Start()
    {
        InitialPos = transform.localPosition;
        InitialPos.z = -1.287038f;
    }

    void OnTriggerEnter(Collider coll)
    {
        if (flag && GameManager.instance.CurrentWindowName != "GUI")
        {
            if (coll.gameObject.tag == "Player")
            {
                // Unlike the travelling boats, the camera is not parented here and
                // iSTravellingWater is not set.
                GameManager.instance.FixedBoat = true;
                flag = false;
                SoundManager.instance.PlayWaterLogSound();
                GameManager.instance.StartMovingPlayerInBoat = true;
                ColliderParent = coll.transform.parent.gameObject;
                ColliderParent.transform.parent = this.gameObject.transform;
                this.transform.parent.tag = "DontCollideWithPlayer";

                GameManager.instance.CurrentWindowName = "WaterBoat";
                Debug.Log("Scale:" + coll.transform.localScale + coll.gameObject.name);
                StartMovingPlayerInMid = true;
                GameManager.instance.LeftStop = true;
                GameManager.instance.RightStop = true;

                InitialJumpPos = this.transform.localPosition;
                // The y is fixed instead of read from the position, so the dip runs between the
                // same two heights whatever the boat's current y.
                InitialJumpPos.y = 0.0055f;
                LastJumpPos = InitialJumpPos + Vector3.up * -0.0184f;
                JumpFlag = true;
                Debug.Log("InitialJumppos: " + InitialJumpPos);

                Camera.main.GetComponent<CameraMovement>().MoveCamera = false;
            }
        }
    }

    void Update()
    {
        
        
        if(JumpFlag)
        {
            Jump();
        }

        if (StartMovingPlayerInMid && GameManager.instance.StartMovingPlayerInBoat)
        {
            // A single Lerp pulls x and z toward the fixed point at 6 × smoothDeltaTime, which is
            // 12% of the gap at 0.02. There is no end test, so the pull continues until exit or
            // until StartMovingPlayerInBoat is false.
            ColliderParent.transform.localPosition = Vector3.Lerp(ColliderParent.transform.localPosition, new Vector3(0.003291496f, ColliderParent.transform.localPosition.y, -0.003900848f), Time.smoothDeltaTime * 6f);
        }
    }

    void Jump()
    {
        // Example: from y 0.0055 the boat sinks toward -0.0129. Once y is below -0.0055, JumpDown
        // is set and y is drawn back toward 0.0055 at the same 7.5 rate.
        if(transform.localPosition.y >= -0.0055 && !JumpDown)
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, LastJumpPos.y, transform.localPosition.z), Time.smoothDeltaTime * 7.5f);
        else if(transform.localPosition.y <= 0.0129)
        {
            JumpDown = true;
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, InitialJumpPos.y, transform.localPosition.z), Time.smoothDeltaTime * 7.5f);
        }
        else
        {
            Debug.Log("JumpEnd");
            JumpFlag = false;
            JumpDown = false;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        // Cleared whenever any collider leaves, before the Player check.
        StartMovingPlayerInMid = false;
        // Camera control is returned on any exit outside the GUI window, with TargetX at the
        // camera's current local x.
        if (GameManager.instance.CurrentWindowName != "GUI")
        {
            Camera.main.GetComponent<CameraMovement>().MoveCamera = true;
            Camera.main.GetComponent<CameraMovement>().TargetX = Camera.main.transform.localPosition.x;
        }
        if (coll.gameObject.tag == "Player")
        {
            // Requires a grandparent; its name stays in CurrentWaterBoatFather until wait clears
            // it.
            GameManager.instance.CurrentWaterBoatFather = this.transform.parent.transform.parent.name;
            StartCoroutine(wait());
        }
    }

    IEnumerator wait()
    {
        flag = true;
        yield return new WaitForSeconds(0.5f);
        Debug.Log("Exited");
        // Unlike WaterBoat, the name is cleared unconditionally. Only the tag reset depends on
        // flag still being armed, that is, on no new boarding during the delay.
        GameManager.instance.CurrentWaterBoatFather = string.Empty;
        if (flag)
        {
            this.transform.parent.tag = "Untagged";
        }
    }
}
