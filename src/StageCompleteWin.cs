/*
 * Shows a one-based stage-completed message and runs the caller's callback when the red ring is
 * pressed. Show opens through CommonOpening, which grows the dark pink ring then the red ring and
 * plays the opening sound, then sets the text and stores the callback. OnOk shrinks both rings
 * and, when the dark ring finishes, calls the callback and Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class StageCompleteWin : MonoBehaviour {

	Image				darcPinkRing, redRing;
	Text				text;
	
	Action				onGo_;
	
	void Awake() {
		darcPinkRing = transform.Find("darcPinkRing").GetComponent<Image>();
		redRing = transform.Find("redRing").GetComponent<Image>();

		text = darcPinkRing.transform.Find("Text").GetComponent<Text>();

		redRing.GetComponent<Button>().onClick.AddListener(OnOk);
	}
	
	public void	Show(int stage_, Action on_Go) {
		CommonOpening();
		
		// Stage 0 shows "STAGE 1\nCOMPLETED!".
		text.text			= "STAGE " + (stage_ + 1) + "\nCOMPLETED!";
		
		onGo_			= on_Go;
	}

	void	CommonOpening() {
		gameObject.SetActive(true);
		
		LeanTween.scale(darcPinkRing.gameObject, Vector3.one, 0.3f).setEaseOutElastic().setOnComplete(()=> {
			LeanTween.scale(redRing.gameObject, Vector3.one, 0.3f).setEaseOutElastic().setOnComplete(()=> {
			});
		});
		
		GameSound.instance.OpeningSound();
	}
	
	void	OnOk() {
		LeanTween.scale(redRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic();
		LeanTween.scale(darcPinkRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic().setOnComplete(()=> {
			// If the panel is already inactive, for example after an earlier completion called
			// Hide, the callback does not run again.
			if (!gameObject.activeSelf)
				return;
			if (onGo_ != null)
				onGo_();
			Hide();
		});
	}

	public void	Hide() {
		if (!gameObject.activeSelf)
			return;
		
		redRing.transform.localScale	= new Vector3(0.01f, 0.01f, 0.01f);
		darcPinkRing.transform.localScale	= new Vector3(0.01f, 0.01f, 0.01f);
		gameObject.SetActive(false);
	}
	
}
