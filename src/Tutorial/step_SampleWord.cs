/*
 * First tutorial step: it frames the sample-word text with an animated RectFrame rectangle and
 * shows this stage's message once the frame settles. Its letter callbacks do nothing, so the step
 * ends through the message button in TutorialLogic.
 */
using System;
using UnityEngine;

namespace Tutorial
{
    public class step_SampleWord : ITutorialStep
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
            Vector3 ptxtsamplepos = GameView.instance.txtSampleWord.transform.position;
            float height = GameView.instance.txtSampleWord.preferredHeight;
            float width = GameView.instance.txtSampleWord.preferredWidth;

            // The frame is centred on the text and uses the text's preferred size plus 50 pixels
            // in both width and height.
            TutorialView.instance.rectFrame.Show(ptxtsamplepos.x, ptxtsamplepos.y, width + 50, height + 50);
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
            // Unsubscribing stops frames shown by later steps from replaying this message.
            TutorialView.instance.rectFrame.OnShowFinish -= OnRectFinishShow;
        }
    }
}
