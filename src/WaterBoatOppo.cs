/*
 * Counterpart of WaterBoat running the other way. Its negative Speed moves it along its negative x
 * axis, and it restarts at local z 0.4 once z drops to -0.32. A Player entry counts while armed
 * and outside the GUI window. It parents the player's parent object and the main camera to the
 * boat, sets GameManager flags, starts a dip and pulls the player toward a fixed local point. Only
 * a Player exit returns camera control and starts wait. wait re-arms boarding, clears the parent's
 * tag if no new boarding followed, and always clears CurrentWaterBoatFather. InitialBoatOppo is
 * destroyed 15 s after Start.
 */
using UnityEngine;
using System.Collections;

public class WaterBoatOppo : MonoBehaviour
{
    /// <summary>
    /// Parent of the player's collider, re-parented under this boat on boarding. DestroyThis checks
    /// that it is still a child before moving it to PlayerParent.
    /// </summary>
    GameObject ColliderParent;
    /// <summary>
    /// Set on boarding; cleared by the centering window or on player exit.
    /// </summary>
    bool StartMovingPlayerInMid;
    /// <summary>
    /// Restart point for the wrap, overwritten in Start: z 0.4 normally, 50.4 for InitialBoatOppo.
    /// </summary>
    public Vector3 InitialPos;

    /// <summary>
    /// Dip state. JumpFlag runs Jump, InitialJumpPos is the boarding position, LastJumpPos lies
    /// 0.16 below it, and JumpDown marks the rising half.
    /// </summary>
    bool JumpFlag;
    Vector3 InitialJumpPos;
    Vector3 LastJumpPos;
    bool JumpDown;
    /// <summary>
    /// Boarding arm, cleared on boarding and re-set at the start of wait.
    /// </summary>
    public bool flag = true;
    /// <summary>
    /// Negative, so Translate moves the boat toward its negative x. Start makes it -15 when the
    /// grandparent is Waters34 or Waters37.
    /// </summary>
    float Speed = -10.0f;
    // Use this for initialization
    void Start()
    {
        InitialPos = transform.localPosition;
        InitialPos.z = 0.4f;
        // Only the object named InitialBoatOppo gets the 15 s self-destroy and the far restart
        // point.
        if (this.name == "InitialBoatOppo")
        {
            StartCoroutine(DestroyThis());
            InitialPos.z = 50.4f;
        }
        // Requires the boat to have a parent and a grandparent.
        if (this.transform.parent.transform.parent.name == "Waters34" || this.transform.parent.transform.parent.name == "Waters37")
        {
            Speed = -15.0f;
        }
    }

    IEnumerator DestroyThis()
    {
        yield return new WaitForSeconds(15f);
        // Camera and a riding player are detached first so destroying the boat does not destroy
        // them too.
        Camera.main.transform.parent = null;
        if (ColliderParent != null && ColliderParent.transform.parent == this.transform)
            ColliderParent.transform.parent = GameManager.instance.PlayerParent.transform;
        Destroy(this.gameObject);
    }

    void OnTriggerEnter(Collider coll)
    {
        if (flag && GameManager.instance.CurrentWindowName != "GUI")
        {
            if (coll.gameObject.tag == "Player")
            {
                GameManager.instance.FixedBoat = false;
                flag = false;
                SoundManager.instance.PlayWaterLogSound();
                GameManager.instance.StartMovingPlayerInBoat = true;
                ColliderParent = coll.transform.parent.gameObject;
                ColliderParent.transform.parent = this.gameObject.transform;
                Camera.main.transform.parent = this.transform;
                // The boat's parent keeps this tag until wait resets it, provided no new boarding
                // happened during the delay.
                this.transform.parent.tag = "DontCollideWithPlayer";

                GameManager.instance.CurrentWindowName = "WaterBoat";
                StartMovingPlayerInMid = true;
                GameManager.instance.LeftStop = true;
                GameManager.instance.RightStop = true;

                // Jump's thresholds are absolute local y values, so this 0.16 dip assumes a boat
                // riding near y 0.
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
        // Example: Speed -10 and smoothDeltaTime 0.02 move the boat 0.2 units along its negative
        // x, while the wrap test watches localPosition.z fall.
        transform.Translate(new Vector3 (Time.smoothDeltaTime * Speed, 0, 0));
        // Mirrors WaterBoat's range: the boat wraps at z -0.32 and restarts at InitialPos z 0.4.
        // The reset also restores Start's y.
        if(transform.localPosition.z <= -0.32f)
        {
            transform.localPosition = InitialPos;
        }

        if(JumpFlag)
        {
            Jump();
        }

        if (StartMovingPlayerInMid && GameManager.instance.StartMovingPlayerInBoat)
        {
            // x is pulled at 2.5 × smoothDeltaTime (5% per frame at 0.02), slower than z at 5.5
            // (11%).
            ColliderParent.transform.localPosition = Vector3.Lerp(ColliderParent.transform.localPosition, new Vector3(0.08839496f, ColliderParent.transform.localPosition.y, ColliderParent.transform.localPosition.z), Time.smoothDeltaTime * 2.5f);
            ColliderParent.transform.localPosition = Vector3.Lerp(ColliderParent.transform.localPosition, new Vector3(ColliderParent.transform.localPosition.x, ColliderParent.transform.localPosition.y, 0.02459573f), Time.smoothDeltaTime * 5.5f);
            // The window [-0.004, 0.005] sits below the 0.0246 z target, so the pull ends only
            // when z rises through it. If z starts above the window, the pull runs until exit.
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
        // From boarding y 0: y goes down toward -0.16 until it is below -0.09. JumpDown is then
        // set and y comes back up toward 0 until it passes -0.05, where the dip stops with y near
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
            Debug.Log("JumpEnd");
            JumpFlag = false;
            JumpDown = false;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        // Unlike WaterBoat, the camera is handed back only when the Player leaves, not on any
        // collider's exit.
        if (coll.gameObject.tag == "Player")
        {
            // Needs a grandparent; its name stays in CurrentWaterBoatFather for 0.5 s.
            GameManager.instance.CurrentWaterBoatFather = this.transform.parent.transform.parent.name;
            StartMovingPlayerInMid = false;
            if (GameManager.instance.CurrentWindowName != "GUI")
            {
                Camera.main.GetComponent<CameraMovement>().MoveCamera = true;
                Camera.main.GetComponent<CameraMovement>().TargetX = Camera.main.transform.localPosition.x;
            }
            StartCoroutine(wait());
        }
    }

    IEnumerator wait()
    {
        // Re-armed before the delay, so a new boarding can clear flag again and keep the tag set.
        flag = true;
        yield return new WaitForSeconds(0.5f);
        if (flag)
        {
            this.transform.parent.tag = "Untagged";
        }
        // The name is cleared after the delay whether or not the player boarded again.
        GameManager.instance.CurrentWaterBoatFather = string.Empty;
    }
}
