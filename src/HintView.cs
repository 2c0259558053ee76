/*
 * Shows hint text through a Text component on the same object and lets callers set its string,
 * color and uniform scale; Awake caches that Text, so SetText and SetColor need Awake first.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintView : MonoBehaviour
{
    private Text text;

    public RectTransform rectTransform
    {
        // Fetched anew on each access rather than cached.
        get { return this.transform.GetComponent<RectTransform>(); }
    }

    void Awake()
    {
        this.text = this.gameObject.GetComponent<Text>();
    }

    public void SetText(string text_)
    {
        this.text.text = text_;
    }

    public void SetScale(float scale)
    {
        this.transform.localScale = new Vector3(scale, scale, scale);
    }

    public void SetColor(Color32 color)
    {
        this.text.color = color;
    }
}
