/*
 * Tuning asset for baking that extends BaseMachineConfig, so it also carries the two instruction
 * delays; it holds green and yellow zone sizes, baking amounts, tutorial physics values, smoke
 * colours and per-ingredient sprites as public fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigBake : BaseMachineConfig
    {
        public float JumpForce;

        public float Acceleration;

        public float SpeedOfBakeZoneMoving = 0.1f;

        /// <summary>
        /// Green min and max both default to 0.1, so the range collapses to a single value until
        /// the asset is edited.
        /// </summary>
        public float BakeZoneHeightGreenMin = 0.1f;

        public float BakeZoneHeightGreenMax = 0.1f;

        public float BakeZoneHeightYellow;

        public float BakingInGreenZone;

        public float BakingInYellowZone;

        public float TutorialJumpForce;

        public float TutorialAcceleration;

        public List<ConfigBakeIngredientSprite> BakeIngredientSprites = new List<ConfigBakeIngredientSprite>();

        public Color ColorSmokeRight;

        public Color ColorSmokeWrong;
    }
}
