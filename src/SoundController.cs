/*
 * Plays the background music and the sound effects for every scene through static calls. Awake
 * keeps a single instance across scene loads, the way begining does; a static call made while no
 * instance exists does nothing. bgClips holds 0 for the level map and 1-7 for the battles, and
 * effect clips are found by name. The music and sound switches are kept in PlayerPrefs under
 * PrefsKeys.music and PrefsKeys.sound, 0 for on and 1 for off.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController instance;

    public AudioSource music;
    public AudioSource effect;
    public AudioClip[] bgClips;
    public AudioClip[] effectClips;

    void Awake()
    {
        // A second copy, made when the first scene loads again, destroys itself.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The clip is set even while the music is off, so switching the music on plays it.
    /// </summary>
    public static void playBground(int n)
    {
        if (instance == null)
        {
            return;
        }
        instance.music.clip = instance.bgClips[n];
        instance.music.loop = true;
        if (PlayerPrefs.GetInt(PrefsKeys.music) == 0)
        {
            instance.music.Play();
        }
    }

    /// <summary>
    /// Flips the music switch and returns true when the music is now off.
    /// </summary>
    public static bool musicButtonClick()
    {
        if (instance == null)
        {
            return false;
        }
        int val = (PlayerPrefs.GetInt(PrefsKeys.music) == 0) ? 1 : 0;
        PlayerPrefs.SetInt(PrefsKeys.music, val);
        if (val == 1)
        {
            instance.music.Stop();
        }
        else
        {
            instance.music.Play();
        }
        return val == 1;
    }

    /// <summary>
    /// Flips the sound switch and returns true when the sound is now off.
    /// </summary>
    public static bool effectButtonClick()
    {
        if (instance == null)
        {
            return false;
        }
        int val = (PlayerPrefs.GetInt(PrefsKeys.sound) == 0) ? 1 : 0;
        PlayerPrefs.SetInt(PrefsKeys.sound, val);
        return val == 1;
    }

    /// <summary>
    /// Plays the effect clip of that name once while the sound is on. A name with no clip, such
    /// as a block number past 7, plays nothing.
    /// </summary>
    public static void playSpeEffect(string name)
    {
        if (instance == null)
        {
            return;
        }
        if (PlayerPrefs.GetInt(PrefsKeys.sound) != 0)
        {
            return;
        }
        for (int i = 0; i < instance.effectClips.Length; i++)
        {
            if (instance.effectClips[i].name == name)
            {
                instance.effect.PlayOneShot(instance.effectClips[i]);
                return;
            }
        }
    }

    public static void buttonClick()
    {
        playSpeEffect("button");
    }
}
