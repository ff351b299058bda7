using UnityEngine;

/// <summary>
/// Holds no behaviour; missile movement is driven from GameManager.
/// </summary>
public class Missile : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}
