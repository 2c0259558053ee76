/*
 * Shows a failure panel with a letter sprite, a caption and a row of stars, and runs a caller
 * callback when the red ring is pressed. Show grows the dark pink ring then the red ring, makes
 * every star up to the count visible at full scale, and plays the opening sound. OnGo shrinks both
 * rings and hands off to the stored callback and Hide, which snaps the rings to 0.01 scale and
 * deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ErrorWin : MonoBehaviour {
	/// <summary>
	/// Set in the inspector; its length, not a fixed three, bounds the star loop.
	/// </summary>
	public GameObject[]	goldenStars;

	Image				imgLetter;
	Text				txtCaption;
	Image				darcPinkRing, redRing;
	
	Action				onGo_;

	void Awake() {
		darcPinkRing = transform.Find("darcPinkRing").GetComponent<Image>();
		redRing = transform.Find("redRing").GetComponent<Image>();

		txtCaption = darcPinkRing.transform.Find("capt").GetComponent<Text>();

		imgLetter = darcPinkRing.transform.Find("imgLetter").GetComponent<Image>();
		
		redRing.GetComponent<Button>().onClick.AddListener(OnGo);
	}
	
	public void	Hide() {
		if (!gameObject.activeSelf)
			return;
		
		redRing.transform.localScale	= new Vector3(0.01f, 0.01f, 0.01f);
		darcPinkRing.transform.localScale	= new Vector3(0.01f, 0.01f, 0.01f);
		gameObject.SetActive(false);
	}
	
	public void	Show(Sprite letter, int stars_, Action on_Go, string caption_) {
		gameObject.SetActive(true);
		
		LeanTween.scale(darcPinkRing.gameObject, Vector3.one, 0.3f).setEaseOutElastic().setOnComplete(()=> {
			LeanTween.scale(redRing.gameObject, Vector3.one, 0.3f).setEaseOutElastic().setOnComplete(()=> {
			});
		});
		
		imgLetter.sprite = letter;
		
		for (int s = 0; s < goldenStars.Length; s++) {
			if (stars_ > s) {
				goldenStars[s].SetActive(true);
				// Scale is reset because an earlier Show may have shrunk this star to zero.
				goldenStars[s].gameObject.transform.localScale = Vector3.one;
			} else
				goldenStars[s].SetActive(false);
		}

		// The highest lit star vanishes after 0.7 s, e.g. stars_ 3 of three shrinks index 2 and
		// leaves two; 0 or a count above the length skips it.
		if (stars_ > 0 && stars_ <= goldenStars.Length)
			LeanTween.scale(goldenStars[stars_ - 1].gameObject, Vector3.zero, 0.6f).setDelay(0.7f).setEaseInBack();
		
		onGo_			= on_Go;

		txtCaption.text	= caption_;
		
		GameSound.instance.OpeningSound();
	}

	void	OnGo() {
		LeanTween.scale(redRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic();
		LeanTween.scale(darcPinkRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic().setOnComplete(()=> {
			// on_Go may be null. It runs only after both rings have shrunk, and once for a double tap.
			if (!gameObject.activeSelf)
				return;
			if (onGo_ != null)
				onGo_();
			Hide();
		});
	}
}
