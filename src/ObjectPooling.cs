/*
 * When a collider enters this object's trigger, the entering object's local z is pushed forward by
 * zFactor, the track length MainEnvironment writes after each rebuild. Awake sets Instance so that
 * write finds it.
 */
using UnityEngine;

public class ObjectPooling : MonoBehaviour {

    public static ObjectPooling Instance = null;
    public GameObject[] Objects;
    public Vector3[] Objects1;

    GameObject CurrentObject;

    int count;
    int InitialCount;

    public int Rand;

    public int zFactor;

	void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter (Collider coll) {
        CurrentObject = coll.gameObject;
        TransformParent();
    }

    void TransformParent()
    {
        CurrentObject.transform.localPosition += new Vector3(0, 0, zFactor);
    }
}
