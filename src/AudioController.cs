/*
 * Keeps global audio mute in step with a saved preference and a set of UI buttons, and can briefly
 * turn down train sounds. Start reads the saved flag, applies it and wires every button to
 * ChangeAudioState, which flips, saves and reapplies the flag through SetAudio.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AudioController : MonoBehaviour {

    public static AudioController Instance; 

    [SerializeField]
    private Sprite muteSprite;
    [SerializeField]
    private Sprite workingSprite;

    [SerializeField]
    private Button[] audioButtons;

    [SerializeField]
    private Image[] audioButtonsImage;

    [SerializeField]
    private Text[] audioButtonsText;

    /// <summary>
    /// Mirrors the "AudioMuted" preference, stored as 1 for muted and 0 otherwise.
    /// </summary>
    bool mute = false;

    void Awake(){
        Instance = this;
    }

    void Start () {
        mute = PlayerPrefs.GetInt("AudioMuted",0)==1;
        SetAudio();
        foreach (var button in audioButtons) {
            button.onClick.AddListener(ChangeAudioState);
        }
    }
	
    public void ChangeAudioState() {
        mute = !mute;
        PlayerPrefs.SetInt("AudioMuted",mute?1:0);
        PlayerPrefs.Save ();
        SetAudio();
    }

    private void SetAudio() {
        // Pausing the AudioListener silences all playback at once; while muted, the buttons show
        // workingSprite and "Set on", the state a click would switch to.
        AudioListener.pause = mute;
        foreach (var buttonImage in audioButtonsImage) {
            buttonImage.sprite = mute?workingSprite:muteSprite;
        }
        foreach (var buttonText in audioButtonsText) {
            buttonText.text = mute?"Set on":"Set off";
        }

    }

    /// <summary>
    /// Makes ten passes half a second apart (elapsed 0, 0.5 ... 4.5), each turning every
    /// AudioSource on an object named "train_tank" down to 0.02, so sources that appear within
    /// those five seconds are caught too.
    /// </summary>
    private IEnumerator MuteTrains() {
        float timeSinceStart = 0f;
        while (timeSinceStart< 5f) {
            AudioSource[] audioSources = GameObject.FindObjectsOfType<AudioSource>();
            foreach (var audio in audioSources) {
                if (audio.gameObject.name.Equals("train_tank")) {
                    audio.volume = 0.02f;
                }
            }
            yield return new WaitForSeconds(0.5f);
            timeSinceStart += 0.5f;
        }
    }

    public void ShutdownTrains() {
        StartCoroutine(MuteTrains());
    }
}
