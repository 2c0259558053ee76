/*
 * Pause panel whose rings slide in and out. Awake records the pink and red rings' layout positions
 * and off-screen targets, below-right for pink and above-left for red. Show darkens the game view,
 * slides both rings back and then grows the dark pink ring. Hide restores the white view, shrinks
 * the dark ring, slides both rings out, and deactivates the panel once the pink ring has left.
 * Tapping the pink ring unpauses the game and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseWin : MonoBehaviour {

	Image				pinkRing, darcPinkRing, redRing;
	Vector3				initialPinkPos, initialRedPos, remoutePinkPos, remouteRedPos;

	void Awake() {
		pinkRing = transform.Find("pinkRing").GetComponent<Image>();
		darcPinkRing = transform.Find("darcPinkRing").GetComponent<Image>();
		redRing = transform.Find("redRing").GetComponent<Image>();

		pinkRing.transform.GetComponent<Button>().onClick.AddListener(()=> {
			GameLogic.instance.SetPause(false);
			Hide();
		});

		initialPinkPos	= pinkRing.transform.position;
		initialRedPos	= redRing.transform.position;
		// E.g. a 1080-wide screen and a 300x300 ring give (1380, -300, 0), past the right and
		// bottom edges.
		remoutePinkPos	= new Vector3(Screen.width + pinkRing.rectTransform.rect.width, -pinkRing.rectTransform.rect.height, 0);
		remouteRedPos	= new Vector3(-redRing.rectTransform.rect.width, Screen.height + redRing.rectTransform.rect.height, 0);
	}
	
	public void	Hide() {
		// Runs before the active check, so the view turns white even when the panel is already
		// hidden.
		GameView.instance.ToWhite();

		if(!gameObject.activeSelf)
			return;

		LeanTween.scale(darcPinkRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic();	
		LeanTween.move(redRing.gameObject, remouteRedPos, 0.5f).setEaseInCubic();	
		LeanTween.move(pinkRing.gameObject, remoutePinkPos, 0.5f).setEaseInCubic().setOnComplete(() => {
			gameObject.SetActive(false);
		});
	}

	public void	Show() {	
		GameView.instance.ToBlack();

		gameObject.SetActive(true);
		
		LeanTween.move(redRing.gameObject, initialRedPos, 0.5f).setEaseOutCubic();	
		LeanTween.move(pinkRing.gameObject, initialPinkPos, 0.5f).setEaseOutCubic().setOnComplete(() => {
			LeanTween.scale(darcPinkRing.gameObject, Vector3.one, 0.3f).setEaseOutElastic();
		});
	}
}
