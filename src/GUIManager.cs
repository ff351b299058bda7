/*
 * Each time it is enabled, turns on a random GUI panel after a delay. The delay is 1 second, or 3
 * seconds when the photo frame is showing.
 */
using System;

using System.Collections;

using UnityEngine;



public class GUIManager : MonoBehaviour
{
	private void OnEnable()
	{
		base.StartCoroutine(this.InitialWait());
	}

	private IEnumerator InitialWait()
	{
		yield return new WaitForSeconds(1f);
		if (this.PhotoFrame.activeSelf)
		{
			base.StartCoroutine(this.wait());
		}
		else
		{
			this.RandomizeGUI();
		}
		yield break;
	}

	private IEnumerator wait()
	{
		yield return new WaitForSeconds(2f);
		this.RandomizeGUI();
		yield break;
	}

	private void RandomizeGUI()
	{
		// The two picks are independent indices from 0 to 2 and can land on the same panel, so
		// either one or two panels turn on. The array needs at least three entries.
		this.TopMidBottomGUI[UnityEngine.Random.Range(0, 3)].SetActive(true);
		this.TopMidBottomGUI[UnityEngine.Random.Range(0, 3)].SetActive(true);
	}

	public GameObject[] TopMidBottomGUI;
	public GameObject PhotoFrame;
	public GameObject LeaderBoard;
}
