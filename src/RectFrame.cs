/*
 * Frames a screen rectangle with nine images: cc is placed over the rectangle, and eight others
 * are sized to fill the gaps above, beside and below it. Show stores the rectangle's centre in
 * screen pixels and its size in canvas units. It applies them either at once or through a
 * 0.8-second tween that shrinks a full-screen rectangle onto the target, calling AlignRects on
 * every step. OnShowFinish fires when that tween ends, and Hide switches every image off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RectFrame : MonoBehaviour
{
    public event Action OnShowFinish;

    public Image cc;    //Показывает что за рамкой
    public Image lu;    //Все следующие Image делят всё остальное пространство на 8 частей кроме рамки
    public Image cu;
    public Image ru;
    public Image lc;
    public Image rc;
    public Image ld;
    public Image cd;
    public Image rd;

    private float width;
    private float height;


    /// <summary>
    /// Centre of the framed rectangle in screen pixels, unlike width and height, which are in
    /// canvas units.
    /// </summary>
    private Vector3 pos = new Vector3(0, 0);


    private Vector2 a_lu;
    private Vector2 a_ru;
    private Vector2 a_ld;
    private Vector2 a_rd;

    private Vector2 b_lu;
    private Vector2 b_ru;
    private Vector2 b_ld;
    private Vector2 b_rd;

    private bool v_lu, v_cu, v_ru, v_lc, v_rc, v_ld, v_cd, v_rd;    //Видны или нет

    void Start()
    {
    }

    void AlignRects()
    {
        // Dividing by the canvas scale factor converts pixels into canvas units; with factor 2 on
        // a 1080-pixel-wide screen, maxX is 540.
        float cnScale = TutorialView.instance.canvas.scaleFactor;

        float maxX = Screen.width / cnScale;
        float maxY = Screen.height / cnScale;

        float left = pos.x / cnScale - width / 2;
        float right = pos.x / cnScale + width / 2;

        float bottom = pos.y / cnScale - height / 2;
        float top = pos.y / cnScale + height / 2;

        // A surrounding piece is shown only when its gap is positive, so a rectangle touching the
        // left screen edge gets no lu, lc or ld.
        v_lu = (left > 0 && top < maxY);
        v_cu = (top < maxY);
        v_ru = (right < maxX && top < maxY);

        v_lc = (left > 0);
        v_rc = (right < maxX);

        v_ld = (left > 0 && bottom > 0);
        v_cd = (bottom > 0);
        v_rd = (right < maxX && bottom > 0);

        // Hiding everything first leaves off any piece whose gap has vanished since the previous
        // call.
        Hide();

        //Центральная фигура
        cc.gameObject.SetActive(true);
        cc.rectTransform.position = pos;
        cc.rectTransform.sizeDelta = new Vector2(width, height);

        if (v_lu)
        {
            lu.gameObject.SetActive(true);
            // Corner pieces only receive a size here; their position stays as set on the object.
            lu.rectTransform.sizeDelta = new Vector2(left, maxY - top);
        }

        if (v_cu)
        {
            cu.gameObject.SetActive(true);
            // Edge pieces are placed in screen pixels at the matching screen border, while their
            // sizes are in canvas units.
            cu.rectTransform.position = new Vector3(pos.x, Screen.height);
            cu.rectTransform.sizeDelta = new Vector2(width, maxY - top);
        }

        if (v_ru)
        {
            ru.gameObject.SetActive(true);
            ru.rectTransform.sizeDelta = new Vector2(maxX - right, maxY - top);
        }

        if (v_lc)
        {
            lc.gameObject.SetActive(true);
            lc.rectTransform.position = new Vector3(0, pos.y);
            lc.rectTransform.sizeDelta = new Vector2(left, height);
        }

        if (v_rc)
        {
            rc.gameObject.SetActive(true);
            rc.rectTransform.position = new Vector3(Screen.width, pos.y);
            rc.rectTransform.sizeDelta = new Vector2(maxX - right, height);
        }

        if (v_ld)
        {
            ld.gameObject.SetActive(true);
            ld.rectTransform.sizeDelta = new Vector2(left, bottom);
        }

        if (v_cd)
        {
            cd.gameObject.SetActive(true);
            cd.rectTransform.position = new Vector3(pos.x, 0);
            cd.rectTransform.sizeDelta = new Vector2(width, bottom);
        }

        if (v_rd)
        {
            rd.gameObject.SetActive(true);
            rd.rectTransform.sizeDelta = new Vector2(maxX - right, bottom);
        }

    }


    public void Hide()
    {
        cc.gameObject.SetActive(false);
        lu.gameObject.SetActive(false);
        cu.gameObject.SetActive(false);
        ru.gameObject.SetActive(false);
        lc.gameObject.SetActive(false);
        rc.gameObject.SetActive(false);
        ld.gameObject.SetActive(false);
        cd.gameObject.SetActive(false);
        rd.gameObject.SetActive(false);
    }

    /// <summary>
    /// x,y - центра центального прямоугольника, w, h - его размеры
    /// </summary>
    public void Show(float x, float y, float w, float h, bool animate = true)
    {
        float cnScale = TutorialView.instance.canvas.scaleFactor;

        if (!animate)
        {
            pos = new Vector3(x, y, 0);
            width = w / cnScale;
            height = h / cnScale;
            AlignRects();
            return;
        }

        // The animated path starts from a full-screen rectangle centred on the screen, so no gap
        // is positive and only cc shows at first.
        pos = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        width = Screen.width / cnScale;
        height = Screen.height / cnScale;
        AlignRects();

        // val runs from 1 to 0 over 0.8 s, and at 0 the rectangle equals the requested one.
        // Example: Screen.width 1080, w 200 and val 0.5 give (200 + 880 × 0.5) / cnScale = 640 /
        // cnScale.
        LeanTween.value(1f, 0f, 0.8f).setOnUpdate((float val) =>
        {
            // Sizes are in canvas units, as in the non-animated case.
            width = (w + (Screen.width - w) * val) / cnScale;
            height = (h + (Screen.height - h) * val) / cnScale;
            pos = new Vector3(x + (Screen.width / 2 - x) * val, y + (Screen.height / 2 - y) * val);

            AlignRects();
        }).setOnComplete(() =>
        {
            // Only the animated path raises OnShowFinish; callers can subscribe just after Show
            // because the tween completes on a later frame.
            OnShowFinish.Invoke();
        });
    }

}
