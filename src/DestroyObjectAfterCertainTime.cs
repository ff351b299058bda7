using System;

using System.Collections;

using UnityEngine;



/// <summary>
/// Waits WaitingTime seconds once, then destroys each object listed in ObjectsToDestroy.
/// </summary>
public class DestroyObjectAfterCertainTime : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(this.WaitingTime);
		foreach (GameObject objectToDestroy in this.ObjectsToDestroy)
		{
			// Entries that are empty or already destroyed are skipped.
			if (objectToDestroy)
			{
				UnityEngine.Object.Destroy(objectToDestroy);
			}
		}
		yield break;
	}

	public GameObject[] ObjectsToDestroy;
	public float WaitingTime;
}
