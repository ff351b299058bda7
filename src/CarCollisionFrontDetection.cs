/*
 * Logs, with the parent object's name, each collision with an object tagged "Player". It has no
 * other effect.
 */
using UnityEngine;



public class CarCollisionFrontDetection : MonoBehaviour
{

	private void Start()
	{
	}


	private void Update()
	{
	}



	private void OnCollisionEnter(Collision coll)
	{
		if (coll.gameObject.tag == "Player")
		{
			Debug.Log(base.gameObject.transform.parent.name + "Collided with: " + coll.gameObject.name + " : " + coll.gameObject.tag);
		}
	}
}
