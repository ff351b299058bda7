using System;


using UnityEngine;



public class CharacterStart : MonoBehaviour
{
	private void Awake()
	{
		CharacterStart.instance = this;
	}

	public void SetCharacter(GameObject SelectedCharacter)
	{
		// The current model is destroyed before the new one is created, so Char must already be
		// set.
		UnityEngine.Object.Destroy(this.Char.gameObject);
		this.Char = UnityEngine.Object.Instantiate(SelectedCharacter, this.PositionToInstantiate, Quaternion.Euler(this.RotationToInstantiate));
		this.Char.transform.localScale = this.Scale;
		// Position, rotation and scale are set again after parenting, so they end up local to PlayerSphere:
		// PositionToInstantiate is the model's place on the sphere.
		this.Char.transform.parent = this.PlayerSphere.transform;
		this.Char.transform.localPosition = this.PositionToInstantiate;
		this.Char.transform.localRotation = Quaternion.Euler(this.RotationToInstantiate);
		this.Char.transform.localScale = this.Scale;
	}

	public GameObject StreetMan;
	public GameObject Punk;
	public GameObject Roady;
	public Vector3 PositionToInstantiate;
	public Vector3 RotationToInstantiate;
	public Vector3 Scale;
	public GameObject PlayerSphere;
	public Transform IPos;
	private GameObject SelectedCharacter;
	public GameObject Char;
	public Light light;
	public static CharacterStart instance;
}
