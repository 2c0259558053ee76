/*
 * Runs the tutorial as a fixed chain of steps stored by stage: SampleWord, AddLetter,
 * RemoveLetter, Errors, Final. Letter callbacks are forwarded to the current step. A step ends
 * either by raising OnComplete or through a tap on the message button; both paths call
 * OnStepComplete, which clears the hints and starts hiding the stage message. When that hide
 * animation ends, OnMessageHide starts the next step. After Final, the HUD holders come back and
 * the menu is shown.
 */
using Tutorial;
using System.Collections.Generic;
using UnityEngine;

public class TutorialLogic : MonoBehaviour
{
    public static TutorialLogic instance;
    private Dictionary<TutorStages, ITutorialStep> steps;
    private ITutorialStep curStep;
    private bool messageHiding;
    void Awake()
    {
        instance = this;

        steps = new Dictionary<TutorStages, ITutorialStep>();

        AddStep<step_SampleWord>(TutorStages.SampleWord);

        AddStep<Step_AddLetter>(TutorStages.AddLetter);
        AddStep<Step_RemoveLetter>(TutorStages.RemoveLetter);
        AddStep<Step_Errors>(TutorStages.Errors);
        AddStep<Step_Final>(TutorStages.Final);
    }

    void OnDestroy()
    {
        foreach (var stag in steps)
        {
            stag.Value.OnComplete -= OnStepComplete;
        }
    }


    public void StartTutorial()
    {
        // These holders stay hidden until FinishTutorial switches them back on.
        TutorialView.instance.starsHolder.SetActive(false);
        TutorialView.instance.scoreHolder.SetActive(false);
        TutorialView.instance.pauseHolder.SetActive(false);

        StartStep(TutorStages.SampleWord);
    }

    //Коллбэки LetterView - вызываются здесь и перенаправляются в класс с текущим этапом
    //Это роутер, на котором завязаны ITutorialStep
    void OnLetterEndAppearance(LetterView lv)
    {
        // curStep is assigned by StartStep, so StartTutorial must run before any callback is
        // routed here.
        curStep.OnLetterEndAppearance(lv);
    }

    void OnLetterEndMove(LetterView lv)
    {
        curStep.OnLetterEndMove(lv);
    }

    public void OnAddLetterToComplete()
    {
        curStep.OnAddLetterToComplete();
    }

    public void OnCatchLetter(LetterView lv)
    {
        curStep.OnCatchLetter(lv);
    }

    public void OnRemoveLetter()
    {
        curStep.OnRemoveLetter();
    }


    private void AddStep<T>(TutorStages step_) where T : ITutorialStep, new()
    {
        // Dictionary.Add throws on a stage registered twice, so each stage maps to exactly one
        // step instance.
        steps.Add(step_, new T());
        steps[step_].Stage = step_;
        steps[step_].OnComplete += OnStepComplete;
    }

    void OnStepComplete()
    {
        TutorialView.instance.HideFinger();
        TutorialView.instance.HideArrow();
        TutorialView.instance.rectFrame.Hide();

        // Hiding the message for the finishing stage leads, through its OnHideFinish, to
        // OnMessageHide, which advances the chain.
        TutorialView.instance.HideMessage(curStep.Stage);
    }

    private void StartStep(TutorStages stage_)
    {
        // A stage that was never registered throws KeyNotFoundException here.
        curStep = steps[stage_];
        curStep.Start();
    }

    public void OnMessageButton()
    {
        // A second tap while the message hides would complete the next step too.
        if (messageHiding)
            return;
        // The flag stays set until OnMessageHide runs at the end of the hide animation.
        messageHiding = true;
        OnStepComplete();
    }

    public void OnMessageShow()
    {
    }

    public void OnMessageHide()
    {
        messageHiding = false;
        // The next stage is chosen from the one that just finished; after Final, FinishTutorial
        // runs instead of another step.
        switch (curStep.Stage)
        {
            case TutorStages.SampleWord:
                StartStep(TutorStages.AddLetter);
                break;

            case TutorStages.AddLetter:
                StartStep(TutorStages.RemoveLetter);
                break;

            case TutorStages.RemoveLetter:
                StartStep(TutorStages.Errors);
                break;

            case TutorStages.Errors:
                StartStep(TutorStages.Final);
                break;

            case TutorStages.Final:
                FinishTutorial();
                break;
        }
    }

    private void FinishTutorial()
    {
        TutorialView.instance.starsHolder.SetActive(true);
        TutorialView.instance.scoreHolder.SetActive(true);
        TutorialView.instance.pauseHolder.SetActive(true);

        GameLogic.instance.ShowMenu();
    }
}
