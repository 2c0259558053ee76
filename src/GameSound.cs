/*
 * Plays short sound effects as one-shots on a single AudioSource, so they can overlap; clips must
 * follow the EClips order: button, opening, swipe, add.
 */
using UnityEngine;

public class GameSound : MonoBehaviour {

    /// <summary>
    /// Each value is the index of its clip in clips.
    /// </summary>
    public enum EClips
    {
        Button, 
        Opening, 
        Swipe, 
        Add
    }

    public static GameSound instance;

    public AudioClip[] clips;
    private AudioSource source;

    void Awake()
    {
        instance = this;

        source = GetComponent<AudioSource>();
    }

    public void ButtonSound()
    {
        source.PlayOneShot(clips[(int)EClips.Button]);
    }

    public void OpeningSound()
    {
        source.PlayOneShot(clips[(int)EClips.Opening]);
    }

    public void SwipeSound()
    {
        source.PlayOneShot(clips[(int)EClips.Swipe]);
    }

    public void AddSound()
    {
        source.PlayOneShot(clips[(int)EClips.Add]);
    }
}
