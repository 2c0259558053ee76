/*
 * Tutorial step that shows the stars holder, frames it with an animated RectFrame rectangle and
 * displays this stage's message once the frame settles. Its letter callbacks do nothing and it
 * raises no OnComplete, so it ends through the message button handled in TutorialLogic.
 */
using System;
using UnityEngine;

namespace Tutorial
{
    public class Step_Errors : ITutorialStep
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
            TutorialView.instance.starsHolder.SetActive(true);
            Vector3 starpos = TutorialView.instance.starsHolder.transform.position;
            float height = 50;
            float width = 100;

            // The frame is 150 by 100 pixels around the holder's position: the fixed 100 by 50
            // size plus 50 of padding on each axis.
            TutorialView.instance.rectFrame.Show(starpos.x, starpos.y, width + 50, height + 50);
            TutorialView.instance.rectFrame.OnShowFinish += OnRectFinishShow;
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

        private void OnRectFinishShow()
        {
            TutorialView.instance.ShowMessage(stage);
            // Unsubscribing here stops frames shown by later steps from replaying this message.
            TutorialView.instance.rectFrame.OnShowFinish -= OnRectFinishShow;
        }
    }
}
