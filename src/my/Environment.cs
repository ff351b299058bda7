/*
 * On start, picks random entries from Environments and moves each one to the local origin.
 */
using System;


using UnityEngine;



namespace my
{
	public class Environment : MonoBehaviour
	{
		private void Start()
		{
			this.count = this.Environments.Length;
			// The loop runs Length + 1 times with a random index each time. The same entry can be
			// picked more than once, and some entries may never be moved.
			for (int i = 0; i <= this.Environments.Length; i++)
			{
				this.Environments[UnityEngine.Random.Range(0, this.Environments.Length)].transform.localPosition = default(Vector3);
			}
		}

		public GameObject[] Environments;
		private int count;
		private int StartingPoint = -140;
	}
}
