using System;

using UnityEngine;



/// <summary>
/// Holds an array of GameObjects. Being serializable lets a list of these groups be edited in the
/// inspector.
/// </summary>
[Serializable]
public class EnvironmentPart
{
	public GameObject[] Parts;
}
