/*
 * Singleton holding an array of letter sprites, assigned in Awake.
 */
using UnityEngine;

public class LettersLib : MonoBehaviour {

    public static LettersLib instance { get; private set; }

    public Sprite[] images;

	void Awake () {
        instance = this;
	}
}
