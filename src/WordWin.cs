/*
 * Shows a found word and its score, and animates a progress slider from the previous score to the
 * new one against a target. ShowWord activates the panel, hides the slider for scores of zero or
 * less, and tweens over 0.5 s; lastScore carries the previous value between calls. The red ring
 * and a separate button both call OnGo, which runs the stored callback at once and deactivates the
 * panel without any ring animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WordWin : MonoBehaviour {
	Text				word, score;
	Image				darcPinkRing, redRing;
	Action				onGo_;

	GameObject			wordObj;
	
	Slider				slider;
	Text				sliderText;
	
	public int lastScore;

	void Awake() {
		darcPinkRing = transform.Find("darcPinkRing").GetComponent<Image>();
		wordObj = darcPinkRing.transform.Find("Word").gameObject;
		redRing = transform.Find("redRing").GetComponent<Image>();

		word = wordObj.transform.Find("word").GetComponent<Text>();
		
		score = wordObj.transform.Find("score").GetComponent<Text>();
		
		redRing.GetComponent<Button>().onClick.AddListener(OnGo);

		transform.Find("Button").GetComponent<Button>().onClick.AddListener(OnGo);

		slider = transform.Find("Slider").GetComponent<Slider>();
		sliderText = slider.transform.Find("Text").GetComponent<Text>();
	}
	
	public void	Hide() {
		if (!gameObject.activeSelf)
			return;
		
		gameObject.SetActive(false);
	}
	
	public void	ShowWord(string word_, int score_, int targetScore, Action on_Go) {
		CommonOpening();
		
		slider.gameObject.SetActive(score_ > 0);

		LeanTween.value(lastScore, score_, 0.5f).setOnUpdate((float value) => {
			// E.g. 40 to 70 against 100 moves the slider 0.4 to 0.7 and the text from "SCORE 40 /
			// 100" to "SCORE 70 / 100"; the shown value is truncated.
			slider.value = value / targetScore;
			sliderText.text = "SCORE " + ((int)value).ToString() + " / " + targetScore.ToString();
		});
		
		wordObj.SetActive(true);
		
		word.text		= word_;
		
		// A zero or lower score leaves this label empty.
		score.text 		= score_ > 0 ? "Score: " + score_ : string.Empty;
		
		onGo_			= on_Go;
		
		// Set after the tween starts, so the next call animates onward from this score.
		lastScore = score_;
	}

	void	CommonOpening() {
		gameObject.SetActive(true);
	}
	
	void	OnGo() {
		if (onGo_ != null)
			onGo_();
		Hide();
	}
}
