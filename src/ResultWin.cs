/*
 * Shows the stage result score. Awake records the pink and dark pink rings' layout positions and
 * off-screen targets, below-right for pink and above-left for dark pink. Show slides both rings
 * in, grows the red OK ring after the pink ring arrives, and writes the score. OnOk reverses the
 * slides and, once the pink ring leaves, reselects the current stage through the game logic and
 * deactivates the panel. Hide instead jumps the rings straight to their off-screen spots and the
 * red ring to 0.01 scale, ready for the next Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultWin : MonoBehaviour {
	

	Text				score;
	GameObject			shadow;
	Image				pinkRing, darcPinkRing, redRing;
	Vector3				initialPinkPos, initialDarcPinkPos, remoutePinkPos, remouteDarcPinkPos;

	void Awake() {
		pinkRing = transform.Find("pinkRing").GetComponent<Image>();
		darcPinkRing = transform.Find("darcPinkRing").GetComponent<Image>();
		redRing = transform.Find("redRing").GetComponent<Image>();

		score = pinkRing.transform.Find("score").GetComponent<Text>();
		shadow = transform.Find("shadow").gameObject;

		redRing.GetComponent<Button>().onClick.AddListener(OnOk);

		initialPinkPos		= pinkRing.transform.position;
		initialDarcPinkPos	= darcPinkRing.transform.position;

		remoutePinkPos		= new Vector3(Screen.width + pinkRing.rectTransform.rect.width, -pinkRing.rectTransform.rect.height, 0);
		// E.g. a 1920-high screen and a 400x400 ring give (-400, 2320, 0), past the left and top
		// edges.
		remouteDarcPinkPos	= new Vector3(-darcPinkRing.rectTransform.rect.width, Screen.height + darcPinkRing.rectTransform.rect.height, 0);
	}

	void Start () {	
	}
	
	public void	Hide() {
		if (!gameObject.activeSelf)
			return;
		
		// Placing rings off-screen without tweening lets Show slide them in from there next time.
		pinkRing.transform.position		= remoutePinkPos;
		darcPinkRing.transform.position		= remouteDarcPinkPos;
		redRing.transform.localScale	= new Vector3(0.01f, 0.01f, 0.01f);
		gameObject.SetActive(false);
	}
	
	public void	Show(int scores) {
		gameObject.SetActive(true);
		
		LeanTween.move(darcPinkRing.gameObject, initialDarcPinkPos, 0.5f).setEaseOutCubic();
		LeanTween.move(pinkRing.gameObject, initialPinkPos, 0.5f).setEaseOutCubic().setOnComplete(()=> {
			LeanTween.scale(redRing.gameObject, Vector3.one, 0.3f).setEaseOutElastic();
		});
		
		// The number sits on its own line below the label, e.g. "SCORE\n250".
		score.text 		= "SCORE\n" + scores;
	}

	void	OnOk() {
		LeanTween.scale(redRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic();
		LeanTween.move(darcPinkRing.gameObject, remouteDarcPinkPos, 0.5f).setEaseInCubic();
		LeanTween.move(pinkRing.gameObject, remoutePinkPos, 0.5f).setEaseInCubic().setOnComplete(()=> {
			GameLogic.instance.OnSelectStage(GameLogic.instance.curStage);
			gameObject.SetActive(false);
		});
	}
}
