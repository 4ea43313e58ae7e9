/*
 * Dispenser tuning on top of BaseMachineConfig: gravity, ingredient counts and velocity range, cup
 * speed, drop timing, drag and physics solver iteration counts, all read as public fields.
 */
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigDispenser : BaseMachineConfig
    {
        public GravitySettings GravitySettings;

        public int CorrectIngredientForWinCount;
        public int IngredientMaxRepeatingCount;
        public int IngredientVariance;

        public float IngredientVelocityMin;
        public float IngredientVelocityMax;

        public float CupVelocity;

        public float DropDelay;
        public float Drag;

        public int SolverIterations = 1;
        public int SolverVelocityIterations = 1;

        public float CupSpeedCoefficient = 1f;
        public float IngredientSpawnInterval = 1f;
    }
}
