/*
 * Animates the main-menu letters. Their resting positions are captured once, and each Init throws
 * every letter to a random point off centre and springs it back to rest over 2.1 s, then shows the
 * profile's high score. Init may run before Start, so both go through InitPos, which records
 * positions only the first time.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartHud : MonoBehaviour 
{
    public GameObject [] menuLetters;
    public Text highScore;

    private Vector3 [] initialPos;
    private bool wasInited;

	void Start () 
    {
        InitPos();
	}

    void InitPos()
    {
        if(wasInited)
            return;

        initialPos = new Vector3 [menuLetters.Length];

        for(int i = 0; i < menuLetters.Length; i++)
        {
            initialPos[i] = new Vector3(menuLetters[i].transform.position.x,
                                       menuLetters[i].transform.position.y, 0f);
        }

        wasInited = true;
    }

    public void Init()
    {
        if(!wasInited)
            InitPos();


		for (int i = 0; i < menuLetters.Length; i++)
		{
			float sideX = Random.Range (0, 2) == 0 ? -1 : 1;
			float sideY = Random.Range (0, 2) == 0 ? -1 : 1;
			// The integer Random.Range excludes its maximum. With width 1080, sideX -1 gives x
			// from -539 to 0 and +1 gives 1080 to 1619, so each letter starts at or past a screen
			// edge.
			float pointX = Screen.width / 2 + Random.Range (Screen.width / 2, Screen.width) * sideX; 
			float pointY = Screen.height / 2 + Random.Range (Screen.height / 2, Screen.height) * sideY;

			menuLetters [i].transform.position = new Vector3 (pointX, pointY, 0f);
			LeanTween.move(menuLetters[i], initialPos[i], 2.1f).setEase(LeanTweenType.easeOutElastic);
		}

        highScore.text = "High Score: \n" + GameLogic.instance.profile.highScore.ToString();
    }
}
