/*
 * Shows the level-complete panel with a one-based level caption, score, best score and up to three
 * golden stars. Show activates the panel and scales the dark pink ring to full size; when that
 * ends it spawns particles, then grows the next button ring and then the menu ring in turn. Next
 * shrinks all three rings and, once shrunk, advances the level and deactivates the panel. Menu
 * shrinks the two button rings, slides the pink ring past the top-right corner, reopens level
 * selection for the current stage and puts the ring back. Hide snaps every ring to 0.01 scale so
 * the next Show grows it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompleteWin : MonoBehaviour {
	
	Text						score, caption;
	Image						darcPinkRing, redRing, darcRedRing;
	Vector3						initialPinkPos, initialDarcPinkPos, remoutePinkPos, remouteDarcPinkPos;
	/// <summary>
	/// Fixed at three entries; Show indexes exactly 0 to 2, filled from sb_0 to sb_2 in Awake.
	/// </summary>
	GameObject[]				goldenStars = new GameObject[3];

	void Awake() {
		darcPinkRing = transform.Find("darcPinkRing").GetComponent<Image>();
		redRing = transform.Find("redRing").GetComponent<Image>();

		darcRedRing = transform.Find("darcRed").GetComponent<Image>();

		caption = darcPinkRing.transform.Find("caption").GetComponent<Text>();
		score = darcPinkRing.transform.Find("score").GetComponent<Text>();

		var stars = darcPinkRing.transform.Find("Stars").gameObject;
		goldenStars[0] = stars.transform.Find("sb_0").Find("Image").gameObject;
		goldenStars[1] = stars.transform.Find("sb_1").Find("Image").gameObject;
		goldenStars[2] = stars.transform.Find("sb_2").Find("Image").gameObject;

		redRing.GetComponent<Button>().onClick.AddListener(OnNext);
		darcRedRing.GetComponent<Button>().onClick.AddListener(OnMenu);

		// Captured once, so OnMenu can return the ring here after sliding it away.
		initialDarcPinkPos	= darcPinkRing.transform.position;
		
		// A point beyond the top-right screen corner by one ring size, e.g. a 1080x1920 screen and
		// a 400x400 ring give (1480, 2320, 0).
		remouteDarcPinkPos	= new Vector3(Screen.width + darcPinkRing.rectTransform.rect.width, Screen.height + darcPinkRing.rectTransform.rect.height, 0);
	}

	void Start () {
		
	}
	
	public void	Hide() {
		if (!gameObject.activeSelf)
			return;
		
		darcPinkRing.transform.localScale	= new Vector3(0.01f, 0.01f, 0.01f);
		redRing.transform.localScale	= new Vector3(0.01f, 0.01f, 0.01f);
		darcRedRing.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		gameObject.SetActive(false);
	}
	
	public void	Show(int level, int scores, int bestScore, int stars) {
		gameObject.SetActive(true);
		
		LeanTween.scale(darcPinkRing.gameObject, Vector3.one, 0.4f).setEaseOutCubic().setOnComplete(()=> {
			GameView.instance.SpawnParticles();
			LeanTween.scale(redRing.gameObject, Vector3.one, 0.3f).setEaseOutElastic().setOnComplete(()=> {
				LeanTween.scale(darcRedRing.gameObject, Vector3.one, 0.3f).setEaseOutElastic().setOnComplete(()=> {
				});
			});
		});
		
		// The level index is zero-based, so 0 shows "LEVEL 1".
		caption.text	= "LEVEL " + (level + 1) + "\nCOMPLETE!";
		score.text		= "SCORE: " + scores + "\nBEST SCORE: " + bestScore;
		
		// stars
		for (int s = 0; s < 3; s++) {
			// Star s lights when the count exceeds s: stars 2 shows sb_0 and sb_1, zero or less
			// shows none, above 3 shows all.
			goldenStars[s].SetActive(stars > s);
		}
	}

	void	OnNext() {
		LeanTween.scale(redRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic();
		LeanTween.scale(darcRedRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic();
		LeanTween.scale(darcPinkRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic().setOnComplete(()=> {
			// If the panel was deactivated before the shrink ended, the next level is not started.
			if (!gameObject.activeSelf)
				return;
			GameLogic.instance.NextLevel();
			gameObject.SetActive(false);
		});
	}

	void	OnMenu() {
		LeanTween.scale(redRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic();
		LeanTween.scale(darcRedRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic();
		LeanTween.move(darcPinkRing.gameObject, remouteDarcPinkPos, 0.5f).setEaseInCubic().setOnComplete(()=> {
			GameLogic.instance.SelectLevel(GameLogic.instance.curStage);
			darcPinkRing.transform.position = initialDarcPinkPos;
			gameObject.SetActive(false);
		});
	}
}
