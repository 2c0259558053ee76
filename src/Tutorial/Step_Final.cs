/*
 * Last tutorial step: it only shows its stage message and ignores every letter callback. Hiding
 * that message makes TutorialLogic finish the tutorial.
 */
using System;

namespace Tutorial
{
    public class Step_Final : ITutorialStep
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
            // No frame or finger is involved, so the message appears as soon as the step starts.
            TutorialView.instance.ShowMessage(stage);
        }

        public void OnLetterEndAppearance(LetterView lv)
        {
        }

        public void OnLetterEndMove(LetterView lv)
        {
        }
        public void OnAddLetterToComplete()
        {
        }

        public void OnCatchLetter(LetterView lv)
        {
        }

        public void OnRemoveLetter()
        {
        }
    }
}
