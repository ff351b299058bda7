using System;

using System.Collections;

using UnityEngine;



public class CoinSelfDestruct : MonoBehaviour
{
	private IEnumerator Start()
	{
		// Each coin lasts a random time between 0.75 s and 3.2 s.
		float Rand = UnityEngine.Random.Range(0.75f, 3.2f);
		yield return new WaitForSeconds(Rand);
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}
}
