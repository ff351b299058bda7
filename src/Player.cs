/*
 * Handles the player's collisions. Any contact not tagged "DontCollideWithPlayer" ends the run
 * once, with a variant for side hits, for mid hits or the train, and for water. Tagged objects
 * named as trees or traffic lights set GameManager's stop flags instead, and OnCollisionExit
 * clears them. GameManager.OnRestart re-arms the death handling by clearing flag, and Initialize
 * restores the parent position captured in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    Vector3 pos;

    public GameObject WaterSplash;

    public GameObject Shadow;

    public GameObject SideCollisionEffect;

    /// <summary>
    /// Set on the first hazard hit so later contacts in the same life are ignored.
    /// </summary>
    public bool flag = false;

    string Dir;

    public GameObject GasLeak;

    public GameObject PlayerMother;

    // Use this for initialization
    void Start()
    {
        // The parent's starting local position, restored by Initialize on every restart.
        pos = transform.parent.gameObject.transform.localPosition;
    }

    void OnCollisionEnter(Collision coll)
    {
        if (!flag)
        {
            if (coll.gameObject.tag != "DontCollideWithPlayer")
            {
                flag = true;
                #region test


                Camera.main.GetComponent<CameraMovement>().MoveCamera = false;
                // Disabling the collider stops any further contacts for this life.
                GetComponent<BoxCollider>().enabled = false;

                if (coll.gameObject.tag == "SideCollider")
                {
                    Debug.Log("SideCollision");
	                SoundManager.instance.PlayFlirtSound();
			

                    GetComponent<Animator>().enabled = false;
                    // Reparenting to the hit object's parent makes the player move with what hit
                    // it.
                    transform.parent = coll.gameObject.transform.parent.transform;
                    // OnRestart puts back the scale GameManager captured in its Start.
                    transform.localScale += new Vector3(2, 0, -18);
                    Camera.main.GetComponent<CameraMovement>().CameraMoveForTrainDieSpeed = 20;
                    Camera.main.GetComponent<CameraMovement>().CameraMoveForTrainDie = true;
                    Shadow.SetActive(false);

                }

                else if (coll.gameObject.tag == "MidCollider" || coll.gameObject.name == "Train")
                {
	                SoundManager.instance.PlayFlirtSound();
                    Debug.Log("MidCollision");

                    GetComponent<Animator>().enabled = true;
                    GetComponent<Animator>().SetBool("Die", true);


                    Shadow.SetActive(false);
                    StartCoroutine(GasLeakWait());
                }

                // Called for every hazard, including water, so the menu always follows.
                GameManager.instance.PlayerCollided(coll.gameObject);

                // Water is detected by name; the camera is detached in case it was riding along
                // with a boat.
                if (coll.gameObject.name == "Water" || coll.gameObject.name == "CFX_Ripple")
                {
                    Camera.main.transform.parent = null;
                    GameManager.instance.PlayerDieForBoatOverlap();
                    GameManager.instance.iSTravellingWater = false;
                    SoundManager.instance.PlayWaterSplashSound();
                    WaterSplash.SetActive(true);
                    PlayerMother.SetActive(false);
                    Shadow.SetActive(false);
                }

                #endregion
            }

            else
            {
                // The pairing is crossed: TreeLeft sets RightStop and TreeRight sets LeftStop, and
                // OnCollisionExit uses the same pairing, so both must change together.
                switch (coll.gameObject.name)
                {
                    case "TreeFront":
                        GameManager.instance.ForwardStop = true;
                        break;

                    case "TreeBack":
                        GameManager.instance.BackwardStop = true;
                        break;

                    case "TreeLeft":
                        GameManager.instance.RightStop = true;
                        // While riding, a tree among the forward-only objects kills the player and
                        // deactivates this object.
                        if (coll.transform.parent.name == "ObjectsToMoveStraightOnlyWidPlayer" && GameManager.instance.CurrentWindowName == "WaterBoat")
                        {
                            Debug.LogError("Error");
                            Camera.main.transform.parent = null;
                            GameManager.instance.PlayerDieForBoatOverlap();
                            GameManager.instance.PlayerCollided(coll.gameObject);
                            gameObject.SetActive(false);
                        }
                        break;

                    case "TreeRight":
                        GameManager.instance.LeftStop = true;
                        if (coll.transform.parent.name == "ObjectsToMoveStraightOnlyWidPlayer" && GameManager.instance.CurrentWindowName == "WaterBoat")
                        {
                            Camera.main.transform.parent = null;
                            GameManager.instance.PlayerDieForBoatOverlap();
                            GameManager.instance.PlayerCollided(coll.gameObject);
                            gameObject.SetActive(false);
                        }
                        break;

                    case "Train Traffic Lights":
                        GameManager.instance.ForwardStop = true;
                        break;

                }
            }
        }
    }

    /// <summary>
    /// Sets "Die" again after 0.5 s, then 0.4 s later plays the squeeze sound and shows the gas
    /// leak effect.
    /// </summary>
    IEnumerator GasLeakWait()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<Animator>().SetBool("Die", true);
        yield return new WaitForSeconds(0.4f);
        SoundManager.instance.PlaySqueezeSound();

        GasLeak.SetActive(true);
    }

    /// <summary>
    /// Runs regardless of flag, so stop flags clear even after death.
    /// </summary>
    void OnCollisionExit(Collision coll)
    {
        switch (coll.gameObject.name)
        {
            case "TreeFront":
                GameManager.instance.ForwardStop = false;
                break;

            case "TreeBack":
                GameManager.instance.BackwardStop = false;
                break;

            case "TreeLeft":
                GameManager.instance.RightStop = false;
                break;

            case "TreeRight":
                GameManager.instance.LeftStop = false;
                break;

            case "Train Traffic Lights":
                GameManager.instance.ForwardStop = false;
                break;
        }
    }

    void OnCollisionStay(Collision coll)
    {
    }

    /// <summary>
    /// Called from GameManager.StartPlay at the end of each restart.
    /// </summary>
    public void Initialize()
    {
        transform.parent.gameObject.transform.localPosition = pos;
        GetComponent<Animator>().SetBool("Die", false);
    }

    IEnumerator SideCollisionEffectStop()
    {
        yield return new WaitForSeconds(1.0f);
        gameObject.SetActive(false);
    }
}
