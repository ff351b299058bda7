/*
 * Handles the opening tap on the title screen. The first tap hides the title and top-score
 * objects.
 */
using System.Collections;

using UnityEngine;



public class FirstTouch : MonoBehaviour
{
	
	private void Start()
	{
	}

	
	private IEnumerator StartGame()
	{
		yield return new WaitForSeconds(0.05f);
		MainEnvironment.instance.OnRestart();
		yield break;
	}



	public void OnMouseDown()
	{
		// flag blocks every later tap until other code clears it. After the first tap, count is no
		// longer 0, so the next accepted tap runs wait instead.
		if (!this.flag)
		{
			this.CrossyPalash.SetActive(false);
			this.TopScore.SetActive(false);
			this.flag = true;
			if (this.count == 0)
			{
				this.count++;
			}
			else
			{
				base.StartCoroutine(this.wait());
			}
		}
	}

	public void ShowHand()
	{
	}

	private IEnumerator wait()
	{
		yield return new WaitForSeconds(0.5f);
		this.Hand.SetActive(false);
		// Reparents the gas leak and splash objects under Sphere, then disables this component.
		this.GasLeak.transform.parent = this.Sphere.transform;
		this.Splash.transform.parent = this.Sphere.transform;
		base.enabled = false;
		yield break;
	}

	public GameObject Hand;
	public GameObject CrossyPalash;
	public GameObject PlayerParent;
	public bool flag;
	public int count;
	public GameObject GasLeak;
	public GameObject Splash;
	public GameObject Rocket;
	public GameObject Sphere;
	public GameObject GroundExplosion;
	public GameObject TopScore;
}
