/*
 * Tutorial step for removing a letter: it spawns a motionless 'Z' and loops a finger hint sliding
 * right from it. Removing the letter unsubscribes, hides the finger and raises OnComplete. Adding
 * it to the word instead restarts the step with a new 'Z'.
 */
using System;
using UnityEngine;

namespace Tutorial
{
    public class Step_RemoveLetter : ITutorialStep
    {
        private LetterView curLetter;

        public event Action OnComplete;

        private TutorStages stage = TutorStages.Invalid;
        public TutorStages Stage
        {
            get { return stage; }
            set
            {
                if (stage == TutorStages.Invalid)
                    stage = value;
            }
        }

        public void Start()
        {
            curLetter = GameLogic.instance.letters_Manager.SpawnTutorialLetter('Z');
            Subscribe();
        }

        public void OnLetterEndAppearance(LetterView lv)
        {
            TutorialView.instance.ShowMessage(stage);
            ShowFinger(lv);
        }

        public void OnLetterEndMove(LetterView lv)
        {
            ShowFinger(lv);
        }

        public void OnAddLetterToComplete()
        {
            // In this step, adding the letter to the word does not complete the step, so the hint
            // is cleared and the step starts over.
            TutorialView.instance.HideFinger();

            UnSubscribe();
            Start();
        }

        public void OnCatchLetter(LetterView lv)
        {
            TutorialView.instance.HideFinger();
        }

        public void OnRemoveLetter()
        {
            
            // Unsubscribing before OnComplete keeps this letter's events from reaching the step
            // after the tutorial moves on.
            UnSubscribe();
            
            TutorialView.instance.HideFinger();

            if (OnComplete != null)
            {
                OnComplete();
            }
        }

        private void ShowFinger(LetterView lv)
        {
            // Angle 0 and an offset of a quarter screen width move the finger to the right.
            TutorialView.instance.ShowFinger(() => lv.screenPosition, new Vector3(Screen.width/4f, 0 , 0), 0);
        }

        private void Subscribe()
        {
            curLetter.onEndAppearance += OnLetterEndAppearance;
            curLetter.onEndMoving += OnLetterEndMove;
        }

        private void UnSubscribe()
        {
            curLetter.onEndAppearance -= OnLetterEndAppearance;
            curLetter.onEndMoving -= OnLetterEndMove;
        }
    }
}
