/*
 * Awake stores this component as the shared instance and caches the AudioSource on the same
 * object. Each Play method then passes one clip set in the inspector to PlayOneShot, so sounds can
 * overlap. The calls need Awake to have run first, and the object must carry an AudioSource.
 */
using UnityEngine;

/// <summary>
/// Plays the game's effects through one AudioSource; AudioController mutes them all.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioClip MissileSound, FlirtSound, WaterSplashSound, SqueezeSound, CoinSound, WaterLogSound;

    AudioSource Source;

    void Awake()
    {
        instance = this;
        Source = GetComponent<AudioSource>();
    }

    public void PlayMissileSound()
    {
        Source.PlayOneShot(MissileSound);
    }

    public void PlayFlirtSound()
    {
        Source.PlayOneShot(FlirtSound);
    }

    public void PlayWaterSplashSound()
    {
        Source.PlayOneShot(WaterSplashSound);
    }

    public void PlaySqueezeSound()
    {
        Source.PlayOneShot(SqueezeSound);
    }

    public void PlayCoinSound()
    {
        Source.PlayOneShot(CoinSound);
    }

    public void PlayWaterLogSound()
    {
        Source.PlayOneShot(WaterLogSound);
    }
}
