/*
 * Keeps the latest awoken instance in a static field and plays sound effects by name from the
 * Sound/ resources, doing nothing while MuteMode is set.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource bgmSource;
    public AudioSource seSource;
    public bool MuteMode;

    void Awake()
    {
        Instance = this;
    }

    public void StopBgmImmediately()
    {
        bgmSource.Stop();
    }

    public void PlaySe(string seName, float volume, float pitch)
    {
        if (MuteMode)
        {
            return;
        }
        // Pitch is set on the shared effect source, so it stays in force for later effects until
        // changed.
        seSource.pitch = pitch;
        seSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + seName), volume);
    }
}
