/*
 * Connects the pause button under SampleWordBg so a click pauses the game through GameLogic.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayHud : MonoBehaviour 
{
	void Awake()
	{
		Button btnPause = transform.Find ("SampleWordBg").Find ("btnPause").GetComponent<Button> ();
		btnPause.onClick.AddListener (() => 
		{
			GameLogic.instance.SetPause(true);
		});
	}
}
