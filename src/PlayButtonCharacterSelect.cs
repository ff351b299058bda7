/*
 * Play-style button: pressing shrinks its texture and releasing restores it, then after
 * WaitingTime it either swaps the enabled objects and moves the camera, or, when flag is false,
 * unlocks a character if the saved coin total reaches CoinNeeded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayButtonCharacterSelect : MonoBehaviour {

    public float WaitingTime;

    public GameObject[] ObjectsToEnable;

    public GameObject[] ObjectsToDisable;

    public int CoinNeeded;

    public GameObject TouchCharacterGUI;

    public GameObject PlayButtonTexture;

    public bool flag = true;

    void OnMouseDown()
    {
        PlayButtonTexture.transform.localScale *= 0.8f;
        
    }

    void OnMouseUp()
    {
        // 0.8 * 1.25 = 1, so a press and release return the texture to its original scale.
        PlayButtonTexture.transform.localScale *= 1.25f;
        StartCoroutine(waitForSprite());
    }

    IEnumerator waitForSprite()
    {
        yield return new WaitForSeconds(WaitingTime);
        ButtonFunction();
    }

    void ButtonFunction()
    {
        if (flag)
        {
            foreach (GameObject item in ObjectsToEnable)
            {
                item.SetActive(true);
                // GUITexture components are toggled as well as their objects.
                if (item.GetComponent<GUITexture>())
                    item.GetComponent<GUITexture>().enabled = true;
            }

            foreach (GameObject item in ObjectsToDisable)
            {
                item.SetActive(false);
                if (item.GetComponent<GUITexture>())
                    item.GetComponent<GUITexture>().enabled = false;
            }

            // Both branches set the camera x to the same value, so screen orientation does not
            // change the result.
            if (Screen.height > Screen.width)
            {
                Camera.main.transform.localPosition = new Vector3(214.6f, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
            }
            else
            {
                Camera.main.transform.localPosition = new Vector3(214.6f, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
            }
        }
        else
        {
            // GetInt returns 0 when "TotalCoins" has never been saved.
            if (PlayerPrefs.GetInt("TotalCoins") >= CoinNeeded)
            {
                TouchCharacterGUI.GetComponent<TouchForCharacterSelectionScreen>().CharacterUnlockedSuccess(true);
                // After a successful unlock the next release takes the enable path.
                flag = true;  
            }

            else
            {
              inAppChecker();
            }
        }
    }

    private void inAppChecker()
    {
    }
}
