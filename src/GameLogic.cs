/*
 * Runs a word game in which the player drags falling letters to fill the positions of a target
 * word. Each frame it passes mouse or touch input to InputLoogic and advances the combo trackers,
 * but only while the game is started, unpaused and in Play or Tutorial. Letter events land here: a
 * collision fills a matching position of the word, and a removal scores only if no open position
 * still needs that letter. A wrong move pauses play for an error window that takes a star. Once
 * every position is filled, coroutines animate the score and then call NextWord, which either
 * finishes the level, saving stars and unlocking the next level, or deals a new word.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;

public class GameLogic : MonoBehaviour
{
    /// <summary>
    /// At this level index and above, StartGame requests an interstitial and GameOver shows it.
    /// </summary>
    private const int levelForAdverticement = 3;

    private Words.InputLoogic inputLogic;

    /// <summary>
    /// Set true one second after the level window's callback runs (StartCoro), or at once in the
    /// tutorial, and cleared by FreezCubes; CanUpdate requires it.
    /// </summary>
    private bool gameStarted = false;

    /// <summary>
    /// Assigned in Awake; other code, including OnSelectStage here, reaches this object through it.
    /// </summary>
    public static GameLogic instance = null;

    public enum GameState
    {
        MainMenu = 0,
        Play,
        Complete,
        Levels,
        About, 
        CollectScore, 
        Tutorial,
        Stages
    };

    private LettersManager lettersManager;
    private LevelsLogic levelsLogic;
    private GameState state = GameState.MainMenu;

    public bool isPaused { get; private set; }

    private int lettersForScoreRemain;

    private int score_ = 0;
    /// <summary>
    /// Write-only: every assignment also pushes the value to GameView, so code adds points with
    /// score = score_ + n to keep the display in step.
    /// </summary>
    private int score
    {
        set
        {
            score_ = value;

            GameView.instance.score = value;
        }
    }

    private int completedWords_ = 0;
    private int curLevel = 0;

    private int starsCount_;
    /// <summary>
    /// Every assignment calls UpdateStarsCount, which refreshes the view and ends the game when the
    /// count reaches zero in Play.
    /// </summary>
    private int starsCount
    {
        set
        {
            starsCount_ = value;

            UpdateStarsCount();
        }
    }
    /// <summary>
    /// One slot per character of sampleWord, null until TryAddLetter stores the letter that filled
    /// that position.
    /// </summary>
    private List<LetterView> curCompleted = new List<LetterView>();
    /// <summary>
    /// Filled in OnWordComplete with active letters whose character appears in the finished word,
    /// once per matching position: for the word ALL, an active L is added twice.
    /// </summary>
    private List<LetterView> sameCompleted = new List<LetterView>();
    /// <summary>
    /// Parallel to sampleWord; true marks a filled position, and ChecForWin needs every entry true.
    /// </summary>
    private bool[] complete = { };
    public PlayerProfile profile
    {
        get
        {
            return playerProfile;
        }
    }

    public int Score { get { return score_;} }
    public bool[] Complete
    {
        get
        {
            return complete;
        }
    }

    string sampleWord = string.Empty;
    public string SampleWord
    {
        get
        {
            return sampleWord;
        }
    }

    public bool GameStarted
    { 
        get
        {
            return gameStarted;
        }
    }

    public GameState gameState
    {
        get
        {
            return state;
        }
    }

    /// <summary>
    /// Separate combo trackers for correct removals and for correct additions; both advance in
    /// Update and reset in OnStart.
    /// </summary>
    private Words.ComboData removeCombo = new Words.ComboData();
    private Words.ComboData addCombo = new Words.ComboData();

    public int wordsComplete
    {
        get
        {
            return completedWords_;
        }

        private set
        {
            completedWords_ = value;

            GameView.instance.words = value;
        }
    }

    public LettersManager letters_Manager
    {
        get
        {
            return lettersManager;
        }
    }

    public int curStage { get; private set; }

    private PlayerProfile playerProfile = new PlayerProfile();

    /// <summary>
    /// Requires LettersManager and LevelsLogic on the same GameObject; levelsLogic.Init runs here,
    /// before Start shows the menu.
    /// </summary>
    private void Awake()
    {
        instance = this;

        inputLogic = new Words.InputLoogic();
        lettersManager = this.gameObject.GetComponent<LettersManager>();
        levelsLogic = this.gameObject.GetComponent<LevelsLogic>();

        levelsLogic.Init();
    }

    private void Start()
    {
        playerProfile.LoadData();
        SetState(GameState.MainMenu);
    }
    
    /// <summary>
    /// Mouse input takes priority over touch. With touch, only a single finger that has begun,
    /// moved or stayed counts as held; any other case reports a release at zero, which makes
    /// InputLoogic let go of the dragged letter.
    /// </summary>
    private void Update()
    {
        if (CanUpdate() == false)
        {
            return;
        }

        if (Input.mousePresent)
        {
            inputLogic.InputTouch(Input.mousePosition, Input.GetMouseButton(0));
        }
        else if (Input.touchSupported)
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began ||
                    Input.GetTouch(0).phase == TouchPhase.Moved ||
                    Input.GetTouch(0).phase == TouchPhase.Stationary)
                {
                    inputLogic.InputTouch(Input.GetTouch(0).position, true);
                }
                else
                {
                    inputLogic.InputTouch(Vector3.zero, false);
                }
            }
            else
            {
                inputLogic.InputTouch(Vector3.zero, false);
            }
        }

		removeCombo.Update();
		addCombo.Update();
    }

    /// <summary>
    /// True only when the game is started, not paused, and in Play or Tutorial state.
    /// </summary>
    public bool CanUpdate()
    {
		if (gameStarted == false || isPaused)
        {
            return false;
        }

        if (state != GameState.Play && state != GameState.Tutorial)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// In the tutorial, input still runs but letters are not updated.
    /// </summary>
    public bool CanLettersUpdate()
    {
        return CanUpdate() && state != GameState.Tutorial;
    }

    /// <summary>
    /// The letter is detached from any drag first, so input stops moving it whatever the outcome.
    /// </summary>
    public void OnLetterCollide(LetterView cw)
    {        
        inputLogic.SkipLetter(cw);

        if(state != GameState.Play && state != GameState.Tutorial)
        {
            cw.Hide();
            return;
        }

        // A negative result means no open position of the word takes this character.
        int resId = TryAddLetter(cw);

        if(resId < 0)
        {
            if( state == GameState.Tutorial )
            {
                cw.Hide();
                TutorialLogic.instance.OnAddLetterToComplete();
            }
            else
            {
                // In Play a miss pauses the game; the error window's callback then takes one star,
                // hides the letter and resumes play.
                isPaused = true;

                GameView.instance.ShowErrorWin( cw, starsCount_, 
                                                () => { 
                                                         starsCount = starsCount_-1;
                                                         cw.Hide();

                                                         isPaused = false;
                                                       }, "Error\nAdd Letter");
            }

            return; 
        }

        AddScoreForLetter(Camera.main.WorldToScreenPoint(cw.transform.position), false);
        // The add-combo hint is shown at the bottom centre of the screen.
        AddComboScore(addCombo, new Vector3(Screen.width / 2f, 0));

        if (state == GameState.Tutorial)
        {
            TutorialLogic.instance.OnAddLetterToComplete();
        }

        GameSound.instance.AddSound();

        ChecForWin();
    }

    /// <summary>
    /// Each letter is worth one point. With checkCombo, the remove-combo hint is placed 70 canvas
    /// units from pos toward the screen centre and 50 below it: on a 1080-wide screen, pos.x 1000
    /// gives 1000 - 70 / scaleFactor.
    /// </summary>
    void AddScoreForLetter(Vector3 pos, bool checkCombo = false)
    {
        int count = 1;
        HintsManager.instance.CreateHint(pos, "+" +  count.ToString(), 1f, 0, 1.5f);
        score = score_ + count;
			
		if (checkCombo) 
        {
            float scaleFactor = TutorialView.instance.canvas.scaleFactor;
            float comboPos = pos.x > Screen.width / 2 ? pos.x - 70f / scaleFactor : pos.x + 70f / scaleFactor;
            AddComboScore (removeCombo, new Vector3(comboPos, pos.y - 50f));
		}
    }

    /// <summary>
    /// ComboData.OnAction decides whether a combo fires; the bonus is comboCount - 2 and the hint
    /// colour index is comboCount - 3, so x4 gives +2 in colour 1.
    /// </summary>
    void AddComboScore(Words.ComboData cb, Vector3 pos)
    {
        if (cb.OnAction())
        {
            int count = cb.comboCount - 2;
            HintsManager.instance.CreateHint(pos, "COMBO x" + cb.comboCount.ToString() + "\n+" + count.ToString(), 0.6f, cb.comboCount - 3, 2f);
            score = score_ + count;
        }
    }

    /// <summary>
    /// The high score is written and saved only when beaten; FreezCubes clears gameStarted, which
    /// stops Update.
    /// </summary>
    private void GameOver()
    {
        if (curLevel >= levelForAdverticement)
        {
            Adverticement.instance.ShowInterstitial();
        }

        if (score_ > playerProfile.highScore)
        {
            playerProfile.highScore = score_;
            playerProfile.SaveData();
        }

        FreezCubes();

        GameView.instance.ShowResultWin(score_);

        GameMusic.instance.SetMenuMusic();
    }

    void FreezCubes()
    {
        GameView.instance.FreezCubes();
        gameStarted = false;
    }

    /// <summary>
    /// Any unfilled position returns early, so OnWordComplete runs only when every entry is true.
    /// </summary>
    void ChecForWin()
    {
        for (int i = 0; i < complete.Length; ++i)
        {
            if (complete[i] == false)
            {
                return;
            }
        }

        OnWordComplete();
    }

    /// <summary>
    /// Switching to CollectScore and pausing makes CanUpdate false, which stops input and the combo
    /// updates while the score animates.
    /// </summary>
    void OnWordComplete()
    {
        state = GameState.CollectScore;
        isPaused = true;

        sameCompleted.Clear();

        for (int i = 0; i < GameView.instance.letters.Length; ++i)
        {
            LetterView cl = GameView.instance.letters[i];
            if (cl.isActive == false)
            {
                continue;
            }

            for (int j = 0; j < sampleWord.Length; ++j)
            {
                if (sampleWord[j] == cl.character)
                {
                    sameCompleted.Add(cl);
                }
            }            
        }

        // Counts the letters to animate; each finished animation in AddScoreForLetter(LetterView)
        // decrements it.
        lettersForScoreRemain = sameCompleted.Count + curCompleted.Count;
        StartCoroutine(CollectScores());
        // WaitForNextWord polls both lists each frame and calls NextWord once CollectScores has
        // emptied them.
        StartCoroutine(WaitForNextWord());

        GameView.instance.HideCircles();
        GameView.instance.ShowHideSampleWord(false, false);
        wordsComplete++;
    }

    /// <summary>
    /// Scores the letters of the word first, then the other matching letters, one every 0.1
    /// seconds, by starting a new copy of itself after each step.
    /// </summary>
    private IEnumerator CollectScores()
    {         
        if (curCompleted.Count > 0 && curCompleted[0] != null)
        {
            AddScoreForLetter(curCompleted[0]);
            curCompleted.RemoveAt(0);

            yield return new WaitForSeconds(0.1f);
            StartCoroutine(CollectScores());
        }
        else if (sameCompleted.Count > 0 && sameCompleted[0] != null)
        {
            AddScoreForLetter(sameCompleted[0]);
            sameCompleted.RemoveAt(0);

            yield return new WaitForSeconds(0.1f);
            StartCoroutine(CollectScores());
        }
    }

	IEnumerator WaitForNextWord()
	{
		while(curCompleted.Count > 0 || sameCompleted.Count > 0)
		{
			yield return null;
		}
		NextWord();
	}

    /// <summary>
    /// The letter falls by worldSize.y over 0.6 seconds while it grows to double size in 0.3
    /// seconds and shrinks back over 0.4; it is hidden only after the shrink ends.
    /// </summary>
    private void AddScoreForLetter(LetterView lw)
    {
        HintsManager.instance.CreateHint(Camera.main.WorldToScreenPoint(lw.transform.position), "+1", 1f, 0, 1.5f);
        score = score_ + 1;
        
        LeanTween.moveLocalY(lw.gameObject, -Words.Constants.worldSize.y, 0.6f).setEaseInCubic();

        LeanTween.scale(lw.gameObject, new Vector3(2, 2, 2), 0.3f).setEaseInCubic()
                 .setOnComplete(() => { LeanTween.scale(lw.gameObject, Vector3.one, 0.4f).setEaseOutCubic()
                                                    .setOnComplete(() => { lw.Hide(); lettersForScoreRemain--; });
                                      });
    }

	/// <summary>
	/// Level completion is checked before another word is dealt. If the word window is already
	/// showing, the call returns so the window is not opened twice.
	/// </summary>
	public void NextWord()
	{
        if (levelsLogic.IslevelComplete(curStage, curLevel, score_, wordsComplete))
        {
            OnLevelComplete();
        }
        else
        {
            if (GameView.instance.wordWin.gameObject.activeSelf == true)
            {
                return;
            }

            StageRule rule = levelsLogic.GetRule(curStage, curLevel);

            lettersManager.OnNextWord();

            GenerateWord();
            GameView.instance.ShowHideSampleWord(true, false);
            GameView.instance.ShowSampleWord(sampleWord);

            // The window's callback, OnNextWordGo, puts the game back into Play and unpauses it.
            GameView.instance.ShowWordWin(sampleWord, score_, rule.value, OnNextWordGo);

            GameMusic.instance.SetMenuMusic();
        }
	}

    /// <summary>
    /// Keeps the best star count for this level and unlocks the next one unless this is the last
    /// level (index maxLevelsInStage - 1), then saves the profile.
    /// </summary>
    private void OnLevelComplete()
    {
        if (score_ > playerProfile.highScore)
        {
            playerProfile.highScore = score_;
        }

        if (this.starsCount_ > playerProfile.stages[curStage].Level(curLevel).stars)
        {
            playerProfile.stages[curStage].Level(curLevel).stars = this.starsCount_;
        }

        if (curLevel < PlayerProfile.maxLevelsInStage - 1 && 
            !playerProfile.stages[curStage].Level(curLevel + 1).IsEnable())
        {
            playerProfile.stages[curStage].Level(curLevel + 1).Enable();
        }

        playerProfile.SaveData();

        GameView.instance.completeWin.Show(curLevel, score_, profile.highScore, this.starsCount_);

        GameMusic.instance.SetMenuMusic();
    }

    /// <summary>
    /// Delays the start of input and updates by one second after the first word window closes.
    /// </summary>
    IEnumerator StartCoro()
    {
        yield return new WaitForSeconds(1);
        gameStarted = true;
    }

    /// <summary>
    /// After a stage's last level, the stage-complete window leads back to stage selection;
    /// otherwise the next level starts.
    /// </summary>
    public void NextLevel()
    {
        if (curLevel >= PlayerProfile.maxLevelsInStage - 1)
        {
            GameView.instance.stageCompleteWin.Show(curStage, () => SelectStage());
        }
        else
        {
            StartGame(curLevel + 1);
        }
    }

    /// <summary>
    /// A locked level is ignored. OnStart pauses and resets counters before the word is generated,
    /// and the level window's callback then shows the word window and starts the one-second delay.
    /// </summary>
    public void StartGame(int lvl)
    {
        if(playerProfile.stages[curStage].Level(lvl).IsEnable() == false)
        {
            return;
        }

        curLevel = lvl;

        if (curLevel >= levelForAdverticement)
        {
            Adverticement.instance.RequestInterstitial();
        }

        OnStart();
        SetState(GameState.Play);
        GenerateWord();

        GameView.instance.ShowHideSampleWord(false, true); 
        GameView.instance.HideCircles(); 
        GameView.instance.ShowLevelWin(levelsLogic.GetLevelTask(curStage, curLevel), curLevel, () => {
                                                                                      GameView.instance.ShowHideSampleWord(true, false);
                                                                                      GameView.instance.ShowSampleWord(sampleWord); 
                                                                                      GameView.instance.ShowWordWin(sampleWord, score_, levelsLogic.GetRule(curStage, curLevel).value, OnNextWordGo);
                                                                                      StartCoroutine(StartCoro());
                                                                                    }                                       
                                         );
	}

    /// <summary>
    /// Pauses before resetting, so nothing updates mid-reset. Setting three stars triggers
    /// UpdateStarsCount, which only refreshes the view because the count is above zero.
    /// </summary>
    void OnStart()
    {		
        isPaused = true;
		GameView.instance.HideCubes();
        lettersManager.OnStartGame();

        score = 0;
        starsCount = 3;
        wordsComplete = 0;
		addCombo.Reset();
		removeCombo.Reset();
        lettersManager.RefreshRows();
    }

    /// <summary>
    /// Resumes through SetPause(false), which shows no pause window, and applies the letter speed
    /// from LettersManager.
    /// </summary>
    void OnNextWordGo()
    {
        GameView.instance.ShowSampleWord(sampleWord);

        state = GameState.Play;

        SetPause(false);

        GameView.instance.SetCubesSpeed(lettersManager.GetLetterSpeed());

        GameMusic.instance.SetGameMusic();
    }

    /// <summary>
    /// stageId indexes playerProfile.stages, which has maxStages entries.
    /// </summary>
    public void SelectLevel(int stageId)
    {
        SetState( GameState.Levels);
        GameView.instance.levelsHud.Show(playerProfile.stages [stageId]);
    }

    public void SelectStage()
    {
        SetState(GameState.Stages);
    }

    /// <summary>
    /// StageAvailable rejects a stage until the previous stage's last level has at least one star;
    /// stage 0 is always available.
    /// </summary>
    public void OnSelectStage(int index)
    {
        if (playerProfile.StageAvailable(index) == false)
        {
            return;
        }

        curStage = index;
        GameLogic.instance.SelectLevel(index);
    }

    /// <summary>
    /// An empty override pulls the word from levelsLogic. Upper-casing under the fixed en-US
    /// culture keeps the result the same on any device locale, and only CR and LF are trimmed from
    /// the ends: "architect" becomes "ARCHITECT".
    /// </summary>
    private void GenerateWord(string wordOverride = "")
    {
        sampleWord = wordOverride == string.Empty ? levelsLogic.GetWord(curStage, curLevel)
                                                 : wordOverride;

        TextInfo textInfo = new CultureInfo("en-US",false).TextInfo;
        sampleWord = textInfo.ToUpper(sampleWord.Trim(new char[] {'\r', '\n'}));

        // Resizes both the completion flags and the slot list to the new word, all empty.
        complete = new bool[sampleWord.Length];

        for (int c = 0; c < sampleWord.Length; ++c)
        {
            complete[c] = false;
        }

        curCompleted.Clear();

        for (int i = 0; i < sampleWord.Length; ++i)
        {
            curCompleted.Add(null);
        }
    }

    /// <summary>
    /// Fills the first open position with a matching character, so repeated characters fill left to
    /// right: in LEVEL, the first L goes to index 0 and the next to index 4. Returns -1 if no open
    /// position matches.
    /// </summary>
    int TryAddLetter(LetterView letter)
    {
        for (int i = 0; i < sampleWord.Length; ++i)
        {
            if (letter.character == sampleWord[i] && !complete[i])
            {
                complete[i] = true;

                GameView.instance.CompleteLetter(letter, i);
                curCompleted[i] = letter;
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// The view switches before the field changes.
    /// </summary>
    void SetState(GameState s)
    {
        GameView.instance.SetState(s);
        state = s;
    }

    public void ShowMenu()
    {
        SetState( GameState.MainMenu);
    }

    public void ShowAbout()
    {
        SetState( GameState.About);
    }

    /// <summary>
    /// In the tutorial the letter is just hidden and the tutorial is told. Otherwise, removing a
    /// letter that an open position still needs shows an error window that takes a star when
    /// closed. The letter is hidden either way, and only a correct removal scores.
    /// </summary>
    public void OnRemoveLetter(LetterView letter)
    {
        if( state == GameState.Tutorial)
        {
            letter.Hide();

            TutorialLogic.instance.OnRemoveLetter();

            return;
        }

        bool wasError = false;
        for (int i = 0; i < sampleWord.Length; ++i)
        {
            if (letter.character == sampleWord[i] && !complete[i])
            {
                isPaused = true;

                GameView.instance.ShowErrorWin( letter, starsCount_, 
                                                () => { 
                                                        starsCount = starsCount_-1;

                                                        isPaused = false;
                                                      }, "Error\nRemove Letter");

                wasError = true;
                break;
            }
        }

        letter.Hide();

        if( wasError == false )
        {
			// A letter right of world x 0 scores at the right screen edge, otherwise at the left
			// edge, and the hint is then shifted 40 pixels inward.
			float outOfScreenPosX = letter.transform.position.x > 0 ? Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0)).x 
                                                                    : Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0)).x;
			float shiftedComboPosX = letter.transform.position.x > 0 ? -40f : 40f;
            AddScoreForLetter(Camera.main.WorldToScreenPoint(new Vector3 (outOfScreenPosX, letter.transform.position.y, 0))
																	+ new Vector3 (shiftedComboPosX, 0), true);
        }
    }

    /// <summary>
    /// The pause window appears only on a change from running to paused.
    /// </summary>
    public void SetPause(bool value)
    {
        if (!isPaused && value)
        {
            GameView.instance.ShowPausaWin(); 
        }

        isPaused = value; 
    }

    /// <summary>
    /// Game over happens only in Play, so the tutorial cannot be lost.
    /// </summary>
    public void UpdateStarsCount()
    {
        GameView.instance.Updatestars(starsCount_);

        if (starsCount_ <= 0 && state == GameState.Play)
        {
            GameOver();
        }
    }

    /// <summary>
    /// The tutorial uses a fixed word and starts at once, with no level window or one-second delay.
    /// </summary>
    public void StartTutorial()
    {
        OnStart();
        SetState( GameState.Tutorial);
        GenerateWord("architect");
        GameView.instance.ShowSampleWord(sampleWord);

        gameStarted = true;
        isPaused = false;

        TutorialLogic.instance.StartTutorial();
    }

    public void OnLetterCatch(LetterView letter)
    {
        if(state == GameState.Tutorial)
        {
            TutorialLogic.instance.OnCatchLetter(letter);
        }
    }

    /// <summary>
    /// Detaches a hidden letter from an active drag.
    /// </summary>
    public void OnLetterHide(LetterView letter)
    {
        inputLogic.SkipLetter(letter);
    }

    public void ResetProfile()
    {
        playerProfile.Reset();
    }

    /// <summary>
    /// Unlocks every level in every stage without saving.
    /// </summary>
    public void OpenAll()
    {
        for (int c = 0; c < playerProfile.stages.Length; ++c)
        {
            for (int i = 0; i < PlayerProfile.maxLevelsInStage; ++i)
            {
                if (!playerProfile.stages[c].Level(i).IsEnable())
                {
                    playerProfile.stages[c].Level(i).Enable();
                }
            }
        }
    }
}
