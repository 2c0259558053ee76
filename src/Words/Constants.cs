/*
 * Shared tuning values and runtime-set world measurements for the Words game.
 */
using UnityEngine;

namespace Words
{
    public static class Constants
    {
        public const float DefaultWidth = 2;
        public const float DefaultSpawnY = 3.5f;

        /// <summary>
        /// Unlike the consts, these static fields can change at run time and start at zero;
        /// GameLogic moves scored letters down by worldSize.y, so a zero value gives no fall.
        /// </summary>
        public static float        floorY          = 0;
        public static Vector2       moveTreshold    = Vector2.zero;
        public static Vector3       worldSize       = Vector3.zero;

        public static int           rowsCount       = 5;
        /// <summary>
        /// HintsManager picks from this table by colour index, clamping to the last entry.
        /// </summary>
        public static Color32[]     machColors      = {         
                                            new Color32(255, 255, 255, 255),
                                            new Color32(249, 5, 96, 255),
                                            new Color32(148, 93, 58, 255),
                                            new Color32(139, 192, 47, 255),
                                            new Color32(231, 153, 96, 255),
                                            new Color32(219, 67, 215, 255),
                                            new Color32(237, 199, 5, 255),
                                            new Color32(124, 194, 220, 255),
                                            new Color32(115, 153, 52, 255),
                                            new Color32(209, 36, 30, 255)
                                        };

        public const float cubeSpawnDelayMin    = 1.0f;
        public const float cubeSpawnDelayMax    = 3.0f;
        public const float cubeSpawnDelaySpecial= 0.4f;

        public const int cMaxCubes              = 32;
        /// <summary>
        /// InputLoogic also uses this as the largest distance at which a touch catches a letter.
        /// </summary>
        public const float cCubeSize            = 1.2f;

        public const int cMaxLettersInWord      = 8;

        public const float cCompleteWordMargin  = 0.3f;

        public const float SpeedA = 0.25f;
        public const float SpeedB = 1.8f;
    }
}
