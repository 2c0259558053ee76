/*
 * Turns one pointer state per frame into dragging a single letter. When a press starts, it catches
 * the nearest active letter within cCubeSize. While the pointer is held, it moves that letter by
 * the world-space change since the last frame, and on release it calls OnRelease. SkipLetter drops
 * the letter when GameLogic reports that it collided or was hidden.
 */
using UnityEngine;

namespace Words
{
    public class InputLoogic
    {
        LetterView wasTouched;
        Vector3 touchPositionWorld;
        /// <summary>
        /// Holds last frame's press state, so a letter is caught only on the frame a press begins,
        /// not by sliding onto one while held.
        /// </summary>
        bool wasTouchDown;

        public InputLoogic()
        {
        }

        public void InputTouch(Vector3 coord, bool enable)
        {                        
            if (wasTouched != null)
            {
                if (enable == true)
                {
                    float frameTouchPosX, frameTouchPosY;

                    Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(coord.x, coord.y, 0));
                    // Moves by the change since last frame: from (1, 2) to (1.5, 1.8) moves the
                    // letter by (0.5, -0.2).
                    frameTouchPosX = worldPos.x - touchPositionWorld.x;
                    frameTouchPosY = worldPos.y - touchPositionWorld.y;

                    wasTouched.MoveManual(frameTouchPosX, frameTouchPosY);
                    touchPositionWorld = worldPos;
                }
                else
                {
                    wasTouched.OnRelease();
                    wasTouched = null;
                }
            }
            else if(enable && !wasTouchDown)
            {                                
                touchPositionWorld = Camera.main.ScreenToWorldPoint(new Vector3(coord.x, coord.y, 0));
                LetterView lw = GetLetterNearTouch(touchPositionWorld);
                if (lw != null)
                {
                    wasTouched = lw;                    

                    wasTouched.OnCatch();
                }
            }

            wasTouchDown = enable;
        }

        /// <summary>
        /// Compares 2D distances and ignores z. On a tie the lower index wins because of the strict
        /// less-than, and nothing is returned if the nearest letter is farther than cCubeSize
        /// (1.2): at 1.3 the result is null.
        /// </summary>
        LetterView GetLetterNearTouch(Vector3 touch)
        {
            float distanse = float.MaxValue;
            int id = -1;

            LetterView[] letters = GameView.instance.letters;
            for (int c = 0; c < letters.Length; ++c)
            {
                if (letters[c].isActive == false)
                {
                    continue;
                }

                float curDistanse = ((new Vector2(touch.x, touch.y)) - letters[c].position).magnitude;
                if ( curDistanse < distanse)
                {
                    id = c;
                    distanse = curDistanse;
                }
            }

			if (id >= 0 && distanse <= Constants.cCubeSize)
            {
                return letters[id];
            }

            return null;
        }

        public void SkipLetter(LetterView letter)
        {
            if (wasTouched != null && letter == wasTouched)
            {
                wasTouched = null;
            }
        }
    }
}
