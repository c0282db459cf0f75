using UnityEngine;

/// <summary>
/// Adds an AudioSource to its object in Awake, then plays or stops it after an optional delay using
/// Invoke. The overloads with no arguments use a delay of zero.
/// </summary>
public class Sound : MonoBehaviour
{
    public Sound()
    {
    }

    private void Awake()
    {
        gameObject.AddComponent<AudioSource>();
    }

    public void stop()
    {
        stop(0f);
    }

    public void stop(float delay)
    {
        Invoke("stopAfterDelay", delay);
    }

    public void stopAfterDelay()
    {
        audio.Stop();
    }

    public void play()
    {
        play(0f);
    }

    public void play(float delay)
    {
        Invoke("playAfterDelay", delay);
    }

    private void playAfterDelay()
    {
		Debug.Log("playAfterDelay");

        audio.Play();
    }
}
