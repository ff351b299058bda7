/*
 * Builds the level as instantiated copies under a new "Env" object: fixed pieces at set positions,
 * then randomly chosen parts laid end to end along z, 6 units apart. OnRestart clears the previous
 * copies, rebuilds, and then calls GameManager.OnRestart, so a track exists before the player is
 * reset. Start must run before OnRestart because it creates the parent that ClearParts and
 * SpawnPart use. SpawnEnvironment also passes the total laid length to ObjectPooling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainEnvironment : MonoBehaviour {
    public GameObject[] Objects;
    public Vector3[] Objects1;

    public GameObject[] FixEnvironments;
    public Vector3[] FixPosition;

    GameObject CurrentObject;

    int count;
    int InitialCount;

    public int Rand;

    public static MainEnvironment instance;

    int FixCount = 0;

    [Header("New version")]
    [SerializeField]
    [Space(2)]
    private EnvironmentPart[] parts = null;
    [SerializeField] private EnvironmentPart[] restParts = null;
    private GameObject partsParent = null;
    private float ZExtra = 6;
    /// <summary>
    /// Local z at which SpawnEnvironment places its first piece; OnRestart resets it.
    /// </summary>
    private float initialZ = -210;
    [SerializeField] private int partsCount = 15;
    // Use this for initialization
    void Start () {
		instance = this;
        partsParent = new GameObject("Env");
        partsParent.transform.position = transform.position;
	}

    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(1.0f);
        OnRestart();
    }

    public void OnRestart()
    {
        Debug.Log("Restart");
        InitialCount = 0;
        count = 0;
        initialZ = -210;
        FixCount = 0;
        ClearParts();

        for (int i = 0; i < FixEnvironments.Length; i++)
        {
            SpawnPart(FixEnvironments[i], FixPosition[i]);
        }

        SpawnEnvironment();

        GameManager.instance.OnRestart();
    }

    void ClearParts()
    {
        // The count is read once; Destroy takes effect at the end of the frame, so the children
        // stay indexable for the whole loop.
        var count = partsParent.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            var child = partsParent.transform.GetChild(i).gameObject;
            if(child != null)
            {
                Destroy(child);
            }
        }
    }

    void SpawnEnvironment()
    {
        var thisZ = initialZ;
        for (int i = 0; i < partsCount; i++)
        {
            var r = Random.Range(0, parts.Length);
            foreach (var item in parts[r].Parts)
            {
                SpawnPart(item, ref thisZ);
            }

            r = Random.Range(0, restParts.Length);
            // && binds before ||: with partsCount 15 (half 7) a rest part follows indexes 0 to 6,
            // none at 7, then 8, 10, 12 and 14.
            if (i < partsCount / 2 || i > partsCount / 2 && i % 2 == 0)
            {
                foreach (var item in restParts[r].Parts)
                {
                    SpawnPart(item, ref thisZ);
                }
            }
        }
        // The laid length, a multiple of ZExtra, is what ObjectPooling shifts pieces by.
        ObjectPooling.Instance.zFactor = (int)(thisZ - initialZ);
    }

    void SpawnPart(GameObject part, ref float z)
    {
        GameObject temp = Instantiate(part, partsParent.transform);
        temp.transform.localPosition = new Vector3(part.transform.localPosition.x, part.transform.localPosition.y, z);
        // Each placed piece advances the shared z, so callers see the next free slot.
        z += ZExtra;
        temp.SetActive(true);
    }

    void SpawnPart(GameObject part, Vector3 position)
    {
        GameObject temp = Instantiate(part, partsParent.transform);
        temp.transform.localPosition = position;
        temp.SetActive(true);
    }
}
