/*
 * Plays background music on one AudioSource, switching between a menu clip and a game clip; clips
 * is indexed by EMusics, so index 0 holds the menu track and index 1 the game track.
 */
using UnityEngine;

public class GameMusic : MonoBehaviour {

    public static GameMusic instance;

    public enum EMusics
    {
        Menu, 
        Game, 

        Invalid
    }

    public AudioClip[] clips;
    private AudioSource source;

    /// <summary>
    /// Starting at Invalid makes the first call of either setter always play.
    /// </summary>
    private EMusics curTrack = EMusics.Invalid;
    
    // Use this for initialization
    void Awake () {
        instance = this;

        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// A call for the track already playing returns without restarting it; the game track plays at
    /// half the menu volume.
    /// </summary>
    public void SetMenuMusic()
    {
        if (curTrack == EMusics.Menu)
            return;

        curTrack = EMusics.Menu;

        source.clip = clips[(int)EMusics.Menu];
        source.Play();
        source.volume = 1;
    }

    public void SetGameMusic()
    {
        if (curTrack == EMusics.Game)
            return;

        curTrack = EMusics.Game;

        source.clip = clips[(int)EMusics.Game];
        source.Play();

        source.volume = 0.5f;
    }
}
