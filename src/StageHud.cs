/*
 * Stage selection screen with three inspector-assigned buttons, each sending its zero-based stage
 * index to the game logic. Awake wires the clicks and finds each button's lock and caption
 * children. Show activates the screen and, for each stage, shows the lock when the profile reports
 * it unavailable and the caption when it is available.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageHud : MonoBehaviour {
	#region Fields
	public Button				btnStage1, btnStage2, btnStage3;
	GameObject					lock1, lock2, lock3, caption1, caption2, caption3;
	#endregion

	void Awake() {
		btnStage1.onClick.AddListener(OnStage1);
		btnStage2.onClick.AddListener(OnStage2);
		btnStage3.onClick.AddListener(OnStage3);

		lock1 = btnStage1.transform.Find("lock").gameObject;
		lock2 = btnStage2.transform.Find("lock").gameObject;
		lock3 = btnStage3.transform.Find("lock").gameObject;
		
		caption1 = btnStage1.transform.Find("Caption").gameObject;
		caption2 = btnStage2.transform.Find("Caption").gameObject;
		caption3 = btnStage3.transform.Find("Caption").gameObject;
	}
	
	
	public void	Hide() {
		if (!gameObject.activeSelf)
			return;
	}
	
	public void	Show() {
		gameObject.SetActive(true);

		// Lock and caption of a stage are always opposites, both read from the same profile query.
		lock1.SetActive(!GameLogic.instance.profile.StageAvailable(0));
		lock2.SetActive(!GameLogic.instance.profile.StageAvailable(1));
		lock3.SetActive(!GameLogic.instance.profile.StageAvailable(2));	
		
		caption1.SetActive(GameLogic.instance.profile.StageAvailable(0));
		caption2.SetActive(GameLogic.instance.profile.StageAvailable(1));
		caption3.SetActive(GameLogic.instance.profile.StageAvailable(2));	
	}

	public void OnStage1() {
		GameLogic.instance.OnSelectStage(0);
	}
	
	public void OnStage2() {
		GameLogic.instance.OnSelectStage(1);
	}
	
	public void OnStage3() {
		GameLogic.instance.OnSelectStage(2);
	}
}
