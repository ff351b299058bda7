/*
 * Adapts the GUI to screen orientation. When height exceeds width it switches to portrait, and
 * when width exceeds height it switches back to landscape. The two flags make each switch run once
 * per change, and LandScapeFlag starts true, so a landscape start changes nothing. Start handles a
 * portrait start and also enlarges the fonts, which only happens there.
 */
using UnityEngine;



public class DeviceOrient : MonoBehaviour
{
	
	private void Start()
	{
		if (Screen.height > Screen.width && !this.PortraitFlag && this.ShouldOrient)
		{
			foreach (GUIText guitext in this.AllGuiTexts)
			{
				if (guitext)
				{
					// Fonts are multiplied by 2.5 only here. Later switches to landscape do not
					// shrink them.
					guitext.fontSize = (int)(guitext.fontSize * 2.5f);
				}
			}
			this.PortraitFlag = true;
			this.LandScapeFlag = false;
			Debug.Log("PortraitMode");
			this.PortraitOrient();
		}
	}

	private void OnApplicationPause()
	{
		this.ShouldOrient = true;
	}

	private void OnApplicationFocus()
	{
		this.ShouldOrient = true;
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
		foreach (GameObject guiTexture in this.AllGuiTextures)
		{
			if (guiTexture)
			{
				// Landscape mode scales by 0.8 and 1.66666, which roughly reverses this: 1.25 *
				// 0.8 = 1 and 0.6 * 1.66666 ≈ 1. Each switch therefore restores the earlier scale.
				guiTexture.transform.localScale = new Vector3(guiTexture.transform.localScale.x * 1.25f, guiTexture.transform.localScale.y * 0.6f, guiTexture.transform.localScale.z);
			}
		}
		foreach (GameObject objectToFix in this.ObjToFixZ)
		{
			// Translate moves in the object's local space. The opposite -0.02 in landscape mode
			// undoes it.
			objectToFix.transform.Translate(new Vector3(0f, 0.02f, 0f));
		}
		foreach (Camera camera in this.Cameras)
		{
			if (camera)
			{
				camera.fieldOfView = 30f;
			}
		}
		// The main camera's x is set only while the character screen is hidden.
		if (!this.CharacterScreen.activeSelf)
		{
			Camera.main.transform.localPosition = new Vector3(208.9f, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
		}
	}

	private void LandScapeOrient()
	{
		foreach (GameObject guiTexture in this.AllGuiTextures)
		{
			if (guiTexture)
			{
				guiTexture.transform.localScale = new Vector3(guiTexture.transform.localScale.x * 0.8f, guiTexture.transform.localScale.y * 1.66666f, guiTexture.transform.localScale.z);
			}
		}
		foreach (GameObject objectToFix in this.ObjToFixZ)
		{
			objectToFix.transform.Translate(new Vector3(0f, -0.02f, 0f));
		}
		foreach (Camera camera in this.Cameras)
		{
			if (camera)
			{
				camera.fieldOfView = 15.5f;
			}
		}
		if (!this.CharacterScreen.activeSelf)
		{
			Camera.main.transform.localPosition = new Vector3(214.6f, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
		}
	}



	public GameObject[] AllGuiTextures;
	public GameObject[] ResizableObject;
	public GameObject[] AllSprites;
	public Camera[] Cameras;
	public GUIText[] AllGuiTexts;
	public GameObject CharacterScreen;
	private bool PortraitFlag;
	private bool LandScapeFlag = true;
	public GameObject[] ObjToFixZ;
	private bool ShouldOrient = true;
}
