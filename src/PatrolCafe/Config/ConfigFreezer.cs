/*
 * Tunable freezer-machine values: claw speed and target height, queue speed, a min–max ingredient
 * spawn range, a pause between actions, and counts for variants, repeats and winning.
 */
namespace PatrolCafe.Config {
    public class ConfigFreezer : BaseMachineConfig {
        public float ClawVerticalSpeed;
        public float ClawTargetSizeY;         // Высота цели
        public float TrailHorizontalSpeed;    // Скорость очереди
        public float IngredientSpawnFrequencyMin;
        public float IngredientSpawnFrequencyMax;
        public float PauseBeforeAction;       // пауза перед совершением следующего действия

        public int IngredientVariants;
        public int IngredientMaxRepeatingCount;
        public int IngredientCountToWin;
    }
}
