using UnityEngine;

/// <summary>
/// Keeps the current score of a run and the best score ever, which is saved in PlayerPrefs under
/// "Record".
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;

    public int ScoreCount;

    public bool HasNewRecord;

    // Set once the record has been passed in this run; GameManager.OnRestart clears it.
    public bool flag;

    int Max;

    void Awake()
    {
        instance = this;
    }

    public int Record
    {
        get
        {
            return PlayerPrefs.GetInt("Record", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Record", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Counts one forward step. Passing the record raises it at once and, the first time in a run,
    /// stores the character that did it.
    /// </summary>
    public void ScoreCountPlus()
    {
        ScoreCount++;
        if (ScoreCount > Max)
        {
            Max = ScoreCount;
        }

        if (Max > Record)
        {
            Record = Max;
            HasNewRecord = true;
            if (!flag)
            {
                flag = true;
                CharacterSellectController.Instance.SetHightScoreCharacter();
            }
        }
    }

    public void ResetMax()
    {
        Max = 0;
        HasNewRecord = false;
    }

    public void ShowScore()
    {
        GameManager.instance.CurrentScore.text = ScoreCount.ToString();
    }
}
