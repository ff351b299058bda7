/*
 * Tags the parent object DontCollideWithPlayer when any collider enters outside the GUI window,
 * and resets it to Untagged 2.5 s after an exit.
 */
using UnityEngine;
using System.Collections;

public class WaterCube : MonoBehaviour
{
    /// <summary>
    /// Blocks re-tagging until a wait completes. There is no Player check, so any collider counts.
    /// </summary>
    bool flag = true;
    // Use this for initialization
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider coll)
    {
        Debug.Log("WaterCubeTriggered");
        if (flag && GameManager.instance.CurrentWindowName != "GUI")
        {
            Debug.Log("WaterCubeTriggeredPlus");
            this.transform.parent.tag = "DontCollideWithPlayer";
            flag = false;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        Debug.Log("TriggerExited");
        // Every exit starts its own 2.5 s wait, including an exit that had no counted entry.
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2.5f);
        this.transform.parent.tag = "Untagged";
        flag = true;
    }
}
