/*
 * Scales the GUIText font size by screen width against a 689-pixel reference.
 */
using UnityEngine;



public class GUITextReSizing : MonoBehaviour
{
	private void Awake()
	{
		int fontSize = base.GetComponent<GUIText>().fontSize;
		// Example: at 1378 pixels wide a size-20 font becomes 40. The result is truncated to an
		// int, and each call to Resize scales the current size again.
		base.GetComponent<GUIText>().fontSize = (int)(fontSize * (Screen.width / 689f));
	}

	public void Resize()
	{
		int fontSize = base.GetComponent<GUIText>().fontSize;
		base.GetComponent<GUIText>().fontSize = (int)(fontSize * (Screen.width / 689f));
	}
}
