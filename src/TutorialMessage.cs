/*
 * Pop-up tutorial message with text and an optional button. Show scales it in and Hide scales it
 * out, and OnShowFinish and OnHideFinish are raised when those animations end.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialMessage : MonoBehaviour
{

    public Button button;
    public Text message;

    private Vector3 messagePosition;
    private bool isButon;

    public event Action OnShowFinish;
    public event Action OnHideFinish;

    void Awake()
    {
        // Whether this message has a button is read once here, because Show deactivates the button
        // at its start.
        isButon = button.gameObject.activeSelf;

        messagePosition = message.transform.position;
    }

    public void Show()
    {
        button.gameObject.SetActive(false);

        message.transform.localScale = Vector3.zero;
        // The text grows over 0.3 s; only then does the button, if there is one, pop in over 0.2 s
        // before OnShowFinish is raised.
        LeanTween.scale(message.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
         {
             if (isButon)
             {
                 button.gameObject.SetActive(true);
                 button.transform.localScale = Vector3.zero;
                 LeanTween.scale(button.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeInElastic).setOnComplete(OnShowFinish);
             }
             else
             {
                 OnShowFinish();
             }
         });
    }

    public void Hide()
    {
        // An inactive message raises no OnHideFinish, so nothing waiting on it advances.
        if (!gameObject.activeSelf)   //Активен ли сам объект
            return;

        message.transform.localScale = Vector3.one;
        LeanTween.scale(message.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            OnHideFinish();
        });

        LeanTween.scale(button.gameObject, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInCubic);
    }
}
