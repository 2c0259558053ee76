/*
 * Spawns the falling letters and tracks, for each letter, how many are on the field. Update starts
 * a batch once the fallen distance reaches a threshold or no letter is active. SpawnLetters takes
 * a column for each letter from a refillable pool and a character from GetLetter, which favours
 * letters the current sample word still needs. OnLetterBecomeInactive lowers the counts when a
 * view reports that its letter has left play.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Words;

public class LettersManager : MonoBehaviour
{
    private float letterSpawnDelay = 0f;

    private float rowWidth;
    private List<int> rowsAvailable = new List<int>();
    private int curSpiraleIndex = 0;
    private int spiraleIncrement = 1;

    private int activeLettersCount = 0;

    private int[] lettersCount = new int['Z' - 'A' + 1];

    void Start()
    {
        RefreshRows();
    }

    void Update()
    {
        if (!GameLogic.instance.CanLettersUpdate())
        {
            return;
        }

        letterSpawnDelay += Time.deltaTime;

        // A new batch comes once delay times speed, the distance fallen, reaches one cube size
        // (1.2), or at once when no letter is active, so the field never stays empty.
        if (letterSpawnDelay * GetLetterSpeed() >= Constants.cCubeSize || activeLettersCount <= 0)
        {
            SpawnLetters();
        }
    }

    public float GetLetterSpeed()
    {
        int wComplete = GameLogic.instance.wordsComplete;
        // Speed rises linearly with completed words and stops rising at 100 words; for example, 50
        // words gives progress 0.5, so the speed is SpeedA plus 1.55 × 0.5 = 0.775.
        float progress = wComplete < 100 ? (float)wComplete / 100 : 1;

        return Constants.SpeedA + (1.7f - 0.15f) * progress;
    }

    public void SpawnLetters()
    {
        letterSpawnDelay = 0.0f;

        // Integer Random.Range excludes its upper bound, so each row holds 2 to 5 letters.
        int lettersInRow = Random.Range(2, 6);
        int rowsCount = activeLettersCount <= 0 ? 3 : 1;        //Если это начальный спавн то спавним буквы в три ряда

        for (int j = 0; j < rowsCount; j++)
        {
            for (int i = 0; i < lettersInRow; i++)
            {
                char letter = GetLetter();
                var letterView = GameView.instance.AddLetter(GetRowIndex(), letter, GetLetterSpeed(), GameLogic.instance.OnLetterCollide, OnLetterBecomeInactive, j, rowsCount);
                if (letterView)
                {
                    activeLettersCount++;
                    lettersCount[GetLetterIndex(letter)] += 1;
                }
            }
            // Refilling the pool after each row lets the next row reuse columns. Within a row,
            // letters take distinct columns unless the row has more letters than
            // Constants.rowsCount.
            RefreshRows();
        }
    }

    public LetterView SpawnTutorialLetter(char letter_)
    {
        // Tutorial letters go in row 2 with zero speed and skip both the column pool and the
        // counters, but they still report to OnLetterBecomeInactive.
        return GameView.instance.AddLetter(2, letter_, 0, GameLogic.instance.OnLetterCollide, OnLetterBecomeInactive, 0, 4);

    }


    private void OnLetterBecomeInactive(LetterView letter)
    {
        int curInd = GetLetterIndex(letter.character);
        lettersCount[curInd] -= 1;

        // The clamp keeps the count at zero when a letter that was never counted here, such as one
        // from SpawnTutorialLetter, reports leaving play.
        if (lettersCount[curInd] < 0)
        {
            lettersCount[curInd] = 0;
        }

        activeLettersCount--;
    }

    public void RefreshRows()
    {
        rowsAvailable.Clear();
        for (int i = 0; i < Constants.rowsCount; i++)
        {
            rowsAvailable.Add(i);
        }
    }

    private int GetRowIndex()
    {
        if (rowsAvailable.Count <= 0)
        {
            RefreshRows();
        }

        int ind = Random.Range(0, rowsAvailable.Count);
        int result = rowsAvailable[ind];
        rowsAvailable.RemoveAt(ind);
        return result;
    }

    private char GetLetter()
    {
        bool[] isLetterCompletedInWord = GameLogic.instance.Complete;

        //Каждую вторую букву пытаемся спавнить из текущего слова
        int r = Random.Range(0, 2);
        if (r == 0)
        {
            List<char> chars = new List<char>();
            for (int i = 0; i < isLetterCompletedInWord.Length; i++)
            {
                // A candidate is an unfinished position of the sample word whose letter has no
                // copy on the field. A letter repeated in the word adds repeated entries and so
                // weighs more. Example: for CAT with C finished and an A already falling, only T
                // qualifies.
                if (!isLetterCompletedInWord[i] && lettersCount[GetLetterIndex(GameLogic.instance.SampleWord[i])] <= 0)
                {
                    chars.Add(GameLogic.instance.SampleWord[i]);
                }
            }

            if (chars.Count > 0)
            {
                return chars[Random.Range(0, chars.Count)];
            }
        }

        // The upper bound 'Z' + 1 is exclusive, so 'A' through 'Z' can all be drawn.
        return (char)Random.Range('A', 'Z' + 1);
    }

    public void OnNextWord()
    {
        curSpiraleIndex = Random.Range(0, Constants.rowsCount);
    }

    public void OnStartGame()
    {
        curSpiraleIndex = Random.Range(0, Constants.rowsCount);
        // With the active count at zero, the next Update spawns the three-row opening batch.
        activeLettersCount = 0;
    }

    //Вспомогающие функции

    private int GetLetterIndex(char c)
    {
        // Expects an uppercase Latin letter: 'A' maps to 0 and 'Z' to 25.
        return c - 'A';
    }

}
