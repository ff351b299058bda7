using System;

using System.Collections;

using UnityEngine;



/// <summary>
/// Destroys its own object after a random delay of 0.75 to 3.2 seconds.
/// </summary>
public class CoinSelfDestruct : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.75f, 3.2f));
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}
}
