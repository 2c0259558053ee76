/*
 * Tutorial step for adding a letter: it spawns a motionless 'A' and, once the letter has appeared
 * and after each of its moves, loops a finger hint sliding down from it. Adding the letter to the
 * word unsubscribes and raises OnComplete, while removing it restarts the step with a new letter.
 */
using System;
using UnityEngine;

namespace Tutorial
{
    public class Step_AddLetter : ITutorialStep
    {
        private LetterView curLetter;

        public event Action OnComplete;

        private TutorStages stage = TutorStages.Invalid;
        public TutorStages Stage
        {
            get { return stage; }
            // The setter accepts only the first value, so the stage TutorialLogic assigns at
            // registration cannot be overwritten.
            set
            {
                if (stage == TutorStages.Invalid)
                    stage = value;
            }
        }

        public void Start()
        {
            curLetter = GameLogic.instance.letters_Manager.SpawnTutorialLetter('A');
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
            UnSubscribe();
            if (OnComplete != null)
            {
                OnComplete();
            }
        }

        public void OnCatchLetter(LetterView lv)
        {
            TutorialView.instance.HideFinger();
        }

        public void OnRemoveLetter()
        {
            UnSubscribe();
            // Unsubscribing before Start stops the old letter's events from reaching this step
            // once curLetter points at the new letter.
            Start();
        }

        private void ShowFinger(LetterView lv)
        {
            // The position is read through a lambda, so each finger cycle follows the letter; the
            // finger slides a quarter of the screen height downward.
            TutorialView.instance.ShowFinger(() => lv.screenPosition, new Vector3(0, -Screen.height / 4f, 0), 90);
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
