/*
 * Runs one pickup of a coin box. Touching the player hides the coin, plays a sound and flies a
 * collection effect toward a fixed point. It credits the box 2.5 seconds later and shows the coin
 * again after a further 15.5 seconds.
 */
using System.Collections;

using UnityEngine;



public class CoinCollector : MonoBehaviour
{
	
	private void Start()
	{
		this.CoinCollectionInitial = this.CoinCollectionAnim.transform.position;
		this.YSize = this.CoinCollectionAnim.transform.localScale.y;
	}

	
	private void OnCollisionEnter(Collision coll)
	{
		if (coll.gameObject.tag == "Player" && !this.flag)
		{
			// On portrait screens the effect's y scale is half the height captured in Start.
			// Otherwise it goes back to the full height, so the effect never shrinks twice.
			if (Screen.height > Screen.width)
			{
				this.CoinCollectionAnim.transform.localScale = new Vector3(this.CoinCollectionAnim.transform.localScale.x, this.YSize / 2f, this.CoinCollectionAnim.transform.localScale.z);
			}
			else
			{
				this.CoinCollectionAnim.transform.localScale = new Vector3(this.CoinCollectionAnim.transform.localScale.x, this.YSize, this.CoinCollectionAnim.transform.localScale.z);
			}
			SoundManager.instance.PlayCoinSound();
			// flag and the disabled collider block a second pickup until the coroutine restores
			// both.
			this.flag = true;
			this.CoinMesh.SetActive(false);
			this.CoinCollectionAnim.SetActive(true);
			base.GetComponent<BoxCollider>().enabled = false;
			this.CoinAnim = true;
			base.StartCoroutine(this.waitToStart());
		}
	}

	private IEnumerator waitToStart()
	{
		yield return new WaitForSeconds(2.5f);
		PrizeAndCoinManager.instance.CoinBoxCollected();
		// Added to the 2.5 seconds above, the coin is hidden for 18 seconds in all.
		yield return new WaitForSeconds(15.5f);
		this.flag = false;
		this.CoinMesh.SetActive(true);
		base.GetComponent<BoxCollider>().enabled = true;
		yield break;
	}

	
	private void Update()
	{
		if (this.CoinAnim)
		{
			this.CoinCollectionAnim.transform.position = Vector3.Lerp(this.CoinCollectionAnim.transform.position, new Vector3(0.95f, 0.93f, 1f), Time.smoothDeltaTime * 2f);
			// The lerp only approaches x 0.95, so the effect stops at 0.9295. It is then hidden
			// and put back at its start position for the next pickup.
			if (this.CoinCollectionAnim.transform.position.x >= 0.9295f)
			{
				this.CoinAnim = false;
				this.CoinCollectionAnim.SetActive(false);
				this.CoinCollectionAnim.transform.position = this.CoinCollectionInitial;
			}
		}
	}

	private bool flag;
	public GameObject CoinCollectionAnim;
	private bool CoinAnim;
	private Vector3 CoinCollectionInitial;
	public GameObject CoinMesh;
	private float YSize;
}
