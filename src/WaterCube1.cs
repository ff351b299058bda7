using UnityEngine;
using System.Collections;

public class WaterCube1 : MonoBehaviour
{
    GameObject ColliderParent;

    bool UpdateFlag;
    float ColliderParentXBeforeCollision;
    bool flag = true;
    // Use this for initialization
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider coll)
    {
        if (flag && GameManager.instance.CurrentWindowName != "GUI")
        {
            if (coll.gameObject.tag == "Player")
            {
                Debug.Log("WaterBoatCollided");
                ColliderParent = coll.transform.parent.gameObject;
                // Tags the parent's third child, so the parent needs at least three children or
                // GetChild throws.
                this.transform.parent.GetChild(2).tag = "DontCollideWithPlayer";
                Debug.Log("Scale:" + coll.transform.localScale + coll.gameObject.name);
                flag = false;
                ColliderParentXBeforeCollision = ColliderParent.transform.localPosition.x;
                UpdateFlag = true;
            }
        }
    }

    void OnTriggerExit(Collider coll)
    {
        Debug.Log("TriggerExited");
        StartCoroutine(wait());
        UpdateFlag = false;
    }

    /// <summary>
    /// Re-arms after 2.1 s, so entries before then are ignored; it clears the tag it set on the
    /// parent's third child.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(2.1f);
        this.transform.parent.GetChild(2).tag = "Untagged";
        flag = true;
    }

}
