/*
 * Central view singleton that holds scene references to HUDs and windows, a fixed pool of letter
 * cubes, and the layout numbers letters spawn from. Awake fills the pool, Start measures the
 * screen into Constants and switches each window on, and SetState then hides everything and shows
 * only what the given game state needs. GameLogic calls helpers here to spawn letters into columns
 * by reusing free pooled cubes, to lay out target circles for the sample word, and to send
 * completed letters to those circles.
 */
using UnityEngine;
using Words;
using UnityEngine.UI;

public class GameView : MonoBehaviour 
{
    /// <summary>
    /// Assigned in Awake, so any Start method can already reach it.
    /// </summary>
    public static GameView instance;
	public GameObject lettersPlace;
    public GameObject letterCubePrefab;
	public Transform completeWordPlace;
	public Text txtSampleWord;
	public GameObject floor;
	public Text txtScore;
	public Text txtWords;
	/// <summary>
	/// These are write-only properties; setting them only rewrites the HUD text.
	/// </summary>
	public int score
	{
		set { txtScore.text = value.ToString();}
	}
	public int words
	{
		set { txtWords.text = "Words: " + value.ToString();}
	}
	public GameObject playHud;
	public GameObject mainMenuHud;
	public StartHud startHud;
	public LevelsHud levelsHud;
	public ErrorWin errorWin;
	public ResultWin resultWin;
	public WordWin wordWin;
	public LevelWin levelWin;
    public CompleteWin completeWin;
	public PauseWin pauseWin;
    public AboutWin aboutWin;
	public StageHud stageHud;
	public StageCompleteWin stageCompleteWin;
    public ParticleSystem particles;
    public GameObject [] goldenStars;

	public TutorialView tutorialView;

	/// <summary>
	/// Both are filled in TuneScale during Start; AddLetter reads them to place a column.
	/// </summary>
	private float rowWidth;
	private float [] rowsCoords;

	private LetterView [] letters_;
	public LetterView [] letters
	{
		get {return letters_;}
	}

	private Transform circles;
	private Transform completeBg;
	public GameObject sampleWordBg;

	void Awake()
	{
		instance = this;
		// The pool is built in Awake so it exists before any Start or AddLetter runs.
		CreateLetters();
	}

	// Use this for initialization
    void Start () 
    {
		TuneScale ();

		// Activating these objects lets Unity run their Awake and Start; SetState later hides them
		// again.
		resultWin.gameObject.SetActive (true);
		completeWin.gameObject.SetActive (true);
		wordWin.gameObject.SetActive (true);
		levelWin.gameObject.SetActive (true);
		errorWin.gameObject.SetActive (true);
        aboutWin.gameObject.SetActive(true);
		tutorialView.gameObject.SetActive (true);
		stageCompleteWin.gameObject.SetActive (true);

		circles = lettersPlace.transform.Find ("CompleteCircles");
		completeBg = lettersPlace.transform.Find ("complBg");
    }

	private void TuneScale ()
	{
		// worldSize is the world point of the screen's top-right corner; with a camera centred on
		// the origin, its x is half the visible width.
		Constants.worldSize = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0f));

		rowsCoords = new float [Constants.rowsCount];
		// For example, worldSize.x = 5 and rowsCount = 5 give rowWidth 2 and rowsCoords 0, 2, 4,
		// 6, 8.
		rowWidth = Constants.worldSize.x * 2f / Constants.rowsCount;

		for (int i = 0; i < Constants.rowsCount; i++)
		{
			rowsCoords [i] = i * rowWidth;
		}

		Constants.floorY = floor.transform.position.y;

		// The threshold is 1% of the screen on each axis, so 1920x1080 gives (19.2, 10.8).
		Constants.moveTreshold = new Vector2 (Screen.width / 100f , Screen.height / 100f);
	}

	public void ShowErrorWin(LetterView cw, int stars, System.Action onOk, string message)
	{
        errorWin.Show(cw.letterSprite, stars, onOk, message);
	}

	public void ShowResultWin(int score)
	{
		resultWin.Show (score);
	}

	public void ShowWordWin(string sampleWord, int score_, int target_, System.Action OnNextWordGo)
	{
		wordWin.ShowWord (sampleWord, score_, target_, OnNextWordGo);
	}

	public void ShowLevelWin(string task, int level, System.Action OnNextWordGo)
	{
		levelWin.ShowLevel (task, level, OnNextWordGo);
	}

	public void CreateLetter()
	{
		// The cube made here is not stored in letters, so the pool loops never see it.
		GameObject go = Instantiate(letterCubePrefab, Vector3.zero, Quaternion.identity);
		go.transform.SetParent (lettersPlace.transform, false);
	}

	public void FreezCubes()
	{
		for (int i = 0; i < letters.Length; i++)
			letters [i].Freez ();
	}

	public void SetCubesSpeed(float speed_)
	{
		for (int i = 0; i < letters.Length; i++)
			letters [i].SetSpeed(speed_);
	}

	public void HideCubes()
	{
		for (int i = 0; i < letters.Length; i++)
		{
			letters [i].Hide ();
		}
	}

	public LetterView AddLetter(int rowIndex, char letter, float speed, 
			OnLetterCollideDelegate OnCollide, OnLetterTouchDelegate onBecomeInactive,
			int line, int lines)
	{
		// This centres the letter in its column. With worldSize.x 5 and rowWidth 2, row 0 gives 0
		// - 5 + 1 = -4 and row 4 gives 8 - 5 + 1 = 4.
		float startXPos = rowsCoords [rowIndex] - Constants.worldSize.x + rowWidth / 2f;

		// The first Inactive cube is reused. When all cMaxCubes cubes are busy, the method returns
		// null and the caller must handle that.
		for (int i = 0; i < letters.Length; i++)
		{
			if (letters [i].isFree)
			{
				letters [i].Setup (letter, startXPos, Constants.DefaultSpawnY, Constants.cCubeSize, speed, OnCollide, onBecomeInactive, line, lines);
				return letters [i];
			}
		}

		return null;
	}

	private void CreateLetters()
	{
		// The pool size is fixed; each cube is hidden right away so it starts out Inactive and
		// free.
		letters_ = new LetterView[Constants.cMaxCubes];

		for(int i = 0; i < Constants.cMaxCubes; i++)
		{
			GameObject go = Instantiate(letterCubePrefab, Vector3.zero, Quaternion.identity);
			go.transform.SetParent (lettersPlace.transform, false);
			letters_[i] = go.GetComponent<LetterView>();
			letters_ [i].Hide ();
		}
	}

	public void ShowSampleWord(string sampleWord)
	{
		txtSampleWord.text = sampleWord;

		// The screen's bottom-left corner is mapped to world space, and doubling its absolute x
		// gives the visible width.
		Vector3 tmpVec = Camera.main.ScreenToWorldPoint(new Vector3(0f,0f,0f)); 
		float visibleWidth = tmpVec.x > 0f ? tmpVec.x * 2f : -tmpVec.x * 2f;
		float dist = (visibleWidth) / sampleWord.Length;

		// Example: visible width 10 and a 5-letter word give dist 2 and circleScale min(0.4, 0.6)
		// = 0.4, with circles at x = -5 + 1 + 2i, that is -4, -2, 0, 2, 4. Letters beyond
		// circles.childCount get no circle.
		float circleScale = Mathf.Min (0.4f, dist * 0.3f);

		for (int i = 0; i < circles.childCount; i++)
		{
			if (i < sampleWord.Length)
			{
				circles.GetChild (i).gameObject.SetActive (true);
				circles.GetChild (i).position = new Vector3 (tmpVec.x + dist/2f + dist * i, -4.5f, -0.1f);
				circles.GetChild (i).localScale = new Vector3 (circleScale, circleScale, circleScale);
			}
			else
				circles.GetChild (i).gameObject.SetActive (false);
		}
	}

	public void HideCircles()
	{
		for (int i = 0; i < circles.childCount; i++)
		{
			circles.GetChild (i).gameObject.SetActive (false);
		}
	}

	public Transform GetCircle(int index)
	{
		return circles.GetChild (index);
	}

	public void CompleteLetter(LetterView letter, int index)
	{
		// The cube's scale follows its circle, with 0.4 as the base: a circle scaled to 0.3 gives
		// 0.75 * cCubeSize.
		letter.Complete (circles.GetChild (index).position, Constants.cCubeSize * ((circles.GetChild (index).localScale.x) / 0.4f));
	}

	public void SetState(GameLogic.GameState s)
	{
        // Every panel is hidden first, so each case only turns on its own parts; Levels adds
        // nothing.
        playHud.SetActive(false);
        mainMenuHud.SetActive(false);
		lettersPlace.SetActive (false);
		resultWin.Hide ();
		completeWin.Hide ();
		levelsHud.Hide ();
		pauseWin.Hide ();
		wordWin.Hide ();
		levelWin.Hide ();
		errorWin.Hide ();
        aboutWin.gameObject.SetActive(false);
		tutorialView.gameObject.SetActive (false);
		stageHud.gameObject.SetActive(false);
		stageCompleteWin.gameObject.SetActive (false);

		switch (s) 
		{
		case GameLogic.GameState.MainMenu:
			{
				mainMenuHud.SetActive(true);
				startHud.Init();
				GameMusic.instance.SetMenuMusic ();
                break;
            }
		case GameLogic.GameState.Play:
			playHud.SetActive(true);
			lettersPlace.SetActive (true);
			GameMusic.instance.SetGameMusic ();
                break;
		case GameLogic.GameState.Tutorial:
			tutorialView.gameObject.SetActive (true);
			playHud.SetActive(true);
			lettersPlace.SetActive (true);

			GameMusic.instance.SetGameMusic ();
			break;
		case GameLogic.GameState.Levels:
			{
				break;
            }
		case GameLogic.GameState.About:
            {
                aboutWin.Show();
                break;
            }
		case GameLogic.GameState.Stages:
			{
				stageHud.Show ();
				break;
			}
		}
	}

	public void ShowPausaWin()
	{
		pauseWin.Show ();
	}

    public void SpawnParticles()
    {
        particles.Play();
    }

    public void Updatestars(int stars)
    {
        // Star i shows only when stars > i, so 2 lights the first two stars.
        for(int i = 0; i < goldenStars.Length; i++)
        {
            goldenStars[i].SetActive(stars > i);
        }
    }

	public void ToBlack()
	{
		for (int i = 0; i < letters.Length; i++)
		{
			// Only falling Active cubes are tinted; held, frozen or completing cubes keep their
			// colour.
			if (letters [i].isActive)
				LeanTween.color(letters [i].gameObject, Color.black, 0.5f);
		}
	}

	public void ToWhite()
	{
		for (int i = 0; i < letters.Length; i++)
		{
			if (letters [i].isActive)
				LeanTween.color(letters [i].gameObject, Color.white, 0.5f);
		}
	}

	public void ShowHideSampleWord(bool isShow, bool isFast = false)
	{
		// Cancelling the previous slide keeps its completion callback from flipping the active
		// state after this call.
		LeanTween.cancel(sampleWordBg);

		float height = sampleWordBg.GetComponent<RectTransform> ().rect.height;
		// Local y Screen.height is the shown spot, and one panel height above it is the hidden
		// spot.
		Vector3 endPos = isShow ? new Vector3(0f, Screen.height, 0f) : new Vector3(0f, Screen.height + height, 0f);

		// The fast path skips the slide: it puts the panel straight at the slide's end.
		if(isFast)
		{
			sampleWordBg.SetActive (isShow);
			sampleWordBg.transform.localPosition = endPos;
		}
		else
		{
			sampleWordBg.SetActive (true);

            // The slow path starts from the opposite end so the panel visibly slides into place.
            sampleWordBg.transform.localPosition = isShow? new Vector3(0f, Screen.height + height, 0f): new Vector3(0f, Screen.height, 0f);
			LeanTween.moveY (sampleWordBg, endPos.y, 0.5f).setOnComplete (()=>
				{
					sampleWordBg.SetActive(isShow);
					});
		}
	}
}
