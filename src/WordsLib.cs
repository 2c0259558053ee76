using UnityEngine;

public enum WordArrays {
	Letters3,
	Letters4,
	Letters5,
	Letters6,
	Letters7,
	Letters8,

	Total
}

public class WordsLib : MonoBehaviour {
	public static WordsLib instance;

	struct	WordsArray {
		public string[]	words;
	}

	WordsArray[]		words = new WordsArray[(int) WordArrays.Total];
	
	void Awake () {
		instance = this;

		for (int i = 0; i < (int) WordArrays.Total; i++) {
			// Entry i loads "Words - (i+3)" with one word per line, so Letters3 reads "Words - 3";
			// CR line ends and blank lines are dropped. A missing asset fails here.
			TextAsset lst = Resources.Load("Words - " + (i + 3)) as TextAsset;
			words[i].words = lst.text.Split(new char[] {'\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		}
	}

	/// <summary>
	/// Both bounds are inclusive, so Letters4 to Letters6 picks among three lists.
	/// </summary>
	public string	GetRandomWord(WordArrays min, WordArrays max) {
		int i = Random.Range((int) min, (int) max + 1);
		return words[i].words[Random.Range(0, words[i].words.Length)];
	}
}
