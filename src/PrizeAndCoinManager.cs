using UnityEngine;

/// <summary>
/// Adds collected coins to "TotalCoins", the saved total that PlayButtonCharacterSelect spends.
/// </summary>
public class PrizeAndCoinManager : MonoBehaviour
{
    public static PrizeAndCoinManager instance;

    void Awake()
    {
        instance = this;
    }

    public void CoinBoxCollected()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 1);
        PlayerPrefs.Save();
    }
}
