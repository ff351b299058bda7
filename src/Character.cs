/*
 * Pairs a prefab with a name and keeps its unlock flag in PlayerPrefs under that name, saving on
 * every write.
 */
using UnityEngine;

[System.Serializable]
public class Character {
	public GameObject character;
	public string Name;
	public bool Unlocked {
		get{
			return PlayerPrefs.GetInt(Name,0)==1;
		}
		set {
			PlayerPrefs.SetInt(Name,value?1:0);
            PlayerPrefs.Save();

        }
	}
}
