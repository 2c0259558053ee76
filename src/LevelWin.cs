/*
 * Shows a level intro panel with a one-based level number and a task text, and runs the caller's
 * callback when the red ring is pressed. ShowLevel goes through CommonOpening, which activates the
 * panel, grows the dark pink ring then the red ring and plays the opening sound, and then fills
 * the texts and stores the callback. OnGo shrinks both rings before calling the callback and Hide,
 * which snaps them to 0.01 scale and deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelWin : MonoBehaviour {
	
	Text				level;
	Text				task;
	Image				darcPinkRing, redRing;
	
	Action				onGo_;

	GameObject			levelObj;

	void Awake() {
		darcPinkRing = transform.Find("darcPinkRing").GetComponent<Image>();
		levelObj = darcPinkRing.transform.Find("Level").gameObject;

		redRing = transform.Find("redRing").GetComponent<Image>();

		level = levelObj.transform.Find("capt").GetComponent<Text>();
		task = levelObj.transform.Find("score").GetComponent<Text>();
		
		redRing.GetComponent<Button>().onClick.AddListener(OnGo);
	}
	
	public void	Hide() {
		if (!gameObject.activeSelf)
			return;
		
		redRing.transform.localScale	= new Vector3(0.01f, 0.01f, 0.01f);
		darcPinkRing.transform.localScale	= new Vector3(0.01f, 0.01f, 0.01f);
		gameObject.SetActive(false);
	}
	
	public void	ShowLevel(string task_, int level_, Action on_Go) {
		CommonOpening();
		
		task.text			= task_;
		// Zero-based input: level_ 0 shows "LEVEL 1".
		level.text		= "LEVEL " + (level_ + 1).ToString();
		
		// Replaces any earlier callback; a null one is skipped in OnGo.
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
	
	void	OnGo() {
		LeanTween.scale(redRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic();
		LeanTween.scale(darcPinkRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic().setOnComplete(()=> {
			// A second tap's shrink ends after the first has closed the window; it runs nothing.
			if (!gameObject.activeSelf)
				return;
			if (onGo_ != null)
				onGo_();
			Hide();
		});
	}
}
