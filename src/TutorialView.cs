/*
 * Singleton overlay for the tutorial, holding the finger and arrow hints, the stars, score and
 * pause holders, one message per stage and the RectFrame. Start wires every message's button and
 * its show and hide events to TutorialLogic, then hides all messages. ShowMessage and HideMessage
 * look up messages by the stage's enum value. The parent canvas is exposed so RectFrame can
 * convert screen pixels into canvas units.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TutorialView : MonoBehaviour
{
    public static TutorialView instance;
    public Image finger;
    public Image arrow;

    public GameObject starsHolder;      //Поиск звезд
    public GameObject scoreHolder;      //Количество очков
    public GameObject pauseHolder;      //Пауза
    /// <summary>
    /// Indexed by (int)TutorStages, so the array order must match the enum values.
    /// </summary>
    public TutorialMessage[] messages;
    public RectFrame rectFrame;

    private Vector3Getter coordGetter;

    private Canvas canva;
    private CanvasScaler canva_scaler;

    private bool animateArrow;          //Анимировать стрелку

    public Canvas canvas
    {
        get
        {
            return canva;
        }
    }

    public CanvasScaler canvaScaler
    {
        get
        {
            return canva_scaler;
        }
    }

    private Vector3 moveVec = Vector3.zero;
    private Vector3 arrowTarget = Vector3.zero;

    void Awake()
    {
        instance = this;
        finger.gameObject.SetActive(false);
        arrow.gameObject.SetActive(false);

        canva = transform.parent.GetComponent<Canvas>();
        canva_scaler = transform.parent.GetComponent<CanvasScaler>();
    }

    void Start()
    {
        for (int i = 0; i < messages.Length; i++)
        {
            messages[i].button.onClick.AddListener(TutorialLogic.instance.OnMessageButton);
            messages[i].OnShowFinish += TutorialLogic.instance.OnMessageShow;
            messages[i].OnHideFinish += TutorialLogic.instance.OnMessageHide;
            messages[i].gameObject.SetActive(false);
        }

        rectFrame.Hide();
    }

    void OnDestroy()
    {
        for (int i = 0; i < messages.Length; i++)
        {
            messages[i].button.onClick.RemoveListener(TutorialLogic.instance.OnMessageButton);
            messages[i].OnShowFinish -= TutorialLogic.instance.OnMessageShow;
            messages[i].OnHideFinish -= TutorialLogic.instance.OnMessageHide;
        }
    }

    void Update()
    {
        if (arrow.IsActive() && animateArrow)
        {
            // The arrow swings along its own rotated x axis around arrowTarget. On a
            // 1080-pixel-wide screen it moves 72 pixels each way, and one period lasts 2π/5, about
            // 1.26 s.
            Vector3 newPos = arrow.transform.rotation * new Vector3(Mathf.Sin(Time.fixedTime * 5) * Screen.width / 15, 0, 0);
            arrow.transform.position = arrowTarget + newPos;
        }
    }

    public void ShowFinger(Vector3Getter coordGetter_, Vector3 moveVec_, float angle)
    {
        coordGetter = coordGetter_;
        moveVec = moveVec_;
        finger.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

        // The finger waits 0.3 s before its first cycle; a loop already running is dropped.
        LeanTween.cancel(finger.gameObject);
        LeanTween.delayedCall(finger.gameObject, 0.3f, () =>
        {
            AnimateFinger();
        });
    }

    public void ShowArrow(Vector3 target, float angle, float ScaleMode = 0.2f)
    {
        arrow.gameObject.SetActive(true);
        arrowTarget = target;
        arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        animateArrow = true;
    }

    public void ShowArrowStatic(Vector3 target, float angle, float scale)
    {
        arrow.gameObject.SetActive(true);
        arrow.transform.position = target;
        arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

        // The static arrow does not swing; it pops from zero to the given scale over 0.5 s.
        animateArrow = false;
        arrow.transform.localScale = Vector3.zero;

        LeanTween.scale(arrow.gameObject, new Vector3(scale, scale, scale), 0.5f).setEaseInElastic();
    }

    public void HideArrow()
    {
        arrow.gameObject.SetActive(false);
    }

    public void HideFinger()
    {
        // Cancels the finger tweens and the delayed start so their callbacks do not restart the
        // loop after hiding.
        LeanTween.cancel(finger.gameObject);

        finger.gameObject.SetActive(false);
    }

    private void AnimateFinger()
    {
        // Without a getter no cycle starts, so a finger shown with a null getter never animates.
        if (coordGetter == null)
        {
            return;
        }

        // The target's screen position becomes an offset from the screen centre, which is used as
        // the finger's local position.
        Vector3 sp = coordGetter() - new Vector3(Screen.width / 2, Screen.height / 2, 0);

        finger.color = Color.white;
        finger.transform.localPosition = sp;

        // Each cycle waits 0.5 s, then slides by moveVec over 0.8 s while fading to half alpha;
        // the alpha tween's start is what makes the finger visible.
        LeanTween.moveLocal(finger.gameObject, sp + moveVec, 0.8f).setEaseInExpo().setOnComplete(() =>
        {
            // The next delayed cycle is queued first and the finger is then switched off. It
            // reappears when that cycle's alpha tween starts, and since the getter is read again,
            // it follows a moving target.
            AnimateFinger();
            finger.gameObject.SetActive(false);
        }).setDelay(0.5f);

        LeanTween.alpha(finger.rectTransform, .5f, 0.8f).setEaseLinear().setDelay(0.5f).setOnStart(() =>
        {
            finger.gameObject.SetActive(true);
        });
    }

    public void ShowMessage(TutorStages stage)
    {
        for (int i = 0; i < messages.Length; i++)
        {
            // Only the message for this stage stays active, so one message shows at a time.
            messages[i].gameObject.SetActive(i == (int)stage);
        }
        messages[(int)stage].Show();
    }

    public void HideMessage(TutorStages stage)
    {
        messages[(int)stage].Hide();
    }
}
