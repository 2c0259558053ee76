/*
 * Counts actions that come in quick succession. Update adds each frame's time to the timer, and
 * OnAction counts one action and restarts the timer.
 */
using UnityEngine;


namespace Words
{
    //combo元数据
    public class ComboData
    {
        public float comboTimer { get; private set; }
        public int comboCount { get; private set; }

        public ComboData()
        {
            this.Reset();
        }

        public void Reset()
        {
            this.comboTimer = 0f;
            this.comboCount = 0;
        }

        public void Update()
        {
            //每帧累积comboTimer,以便确认combo是否中断了
            this.comboTimer += Time.deltaTime;
        }

        public bool OnAction()
        {
            // Even an exact 1.5-second gap breaks the combo and restarts the count.
            if (this.comboTimer >= 1.5f)
            {
                this.comboCount = 0;
            }

            //计算当前COMBO
            this.comboCount ++;
            this.comboTimer = 0f;


            // In an unbroken run, the first two actions return false and the third and later
            // return true.
            if (this.comboCount > 2)
            {
                return true;
            }

            return false;
        }
    }

}
