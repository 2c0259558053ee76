/*
 * Spawns floating text hints for score and combos as children of this object, each rising, fading
 * and then destroying itself.
 */
using Words;
using UnityEngine;

public class HintsManager : MonoBehaviour {

    public static HintsManager instance;

    public HintView hintPrefab;

	void Awake () {

        instance = this;
	}

    /// <summary>
    /// The hint rises 70 units above pos and fades out over liveTime, and is destroyed when the
    /// move finishes.
    /// </summary>
    public void CreateHint(Vector3 pos, string text, float scale = 1f, 
                           int colorIndex = 0, 
						   float liveTime = 1.5f)
    {
        HintView hint = Instantiate(hintPrefab);
        hint.transform.SetParent(gameObject.transform, false);

		// A colour index past the end uses the last colour: index 12 with ten colours uses index
		// 9.
		Color32 color = colorIndex >= Constants.machColors.Length ? Constants.machColors[Constants.machColors.Length -1] : Constants.machColors[colorIndex];

        hint.transform.position = pos;
        hint.SetText(text);
        hint.SetScale(scale);
        hint.SetColor(color);

        LTDescr move = LeanTween.moveLocalY(hint.gameObject, pos.y + 70f, liveTime);
		LeanTween.textAlpha(hint.rectTransform, 0f, liveTime);

        move.destroyOnComplete = true;
    }
}
