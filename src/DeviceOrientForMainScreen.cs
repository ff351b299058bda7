using UnityEngine;



/// <summary>
/// Swaps the main-screen sprite and rescales it and the loading wheel whenever the screen flips
/// between portrait and landscape. The flags make each switch run once per change, and the object
/// starts in the landscape state.
/// </summary>
public class DeviceOrientForMainScreen : MonoBehaviour
{
	
	private void Start()
	{
	}

	
	private void LateUpdate()
	{
		if (Screen.height > Screen.width && !this.PortraitFlag && this.ShouldOrient)
		{
			this.PortraitFlag = true;
			this.LandScapeFlag = false;
			Debug.Log("PortraitMode");
			this.PortraitOrient();
		}
		else if (Screen.width > Screen.height && !this.LandScapeFlag && this.ShouldOrient)
		{
			this.LandScapeFlag = true;
			this.PortraitFlag = false;
			this.LandScapeOrient();
		}
	}

	private void PortraitOrient()
	{
		base.GetComponent<SpriteRenderer>().sprite = this.PortraitSprite;
		// Portrait 0.6 followed by landscape 1.66 gives 0.996, not 1, so each full round trip
		// shrinks the sprite slightly. The wheel's 0.5 and 2 cancel exactly.
		base.transform.localScale *= 0.6f;
		this.LoadingWheel.transform.localScale *= 0.5f;
	}

	private void LandScapeOrient()
	{
		base.GetComponent<SpriteRenderer>().sprite = this.LandScapeSprite;
		base.transform.localScale *= 1.66f;
		this.LoadingWheel.transform.localScale *= 2f;
	}

	public GameObject LoadingWheel;
	public Sprite LandScapeSprite;
	public Sprite PortraitSprite;
	private bool PortraitFlag;
	private bool LandScapeFlag = true;
	private bool ShouldOrient = true;
}
