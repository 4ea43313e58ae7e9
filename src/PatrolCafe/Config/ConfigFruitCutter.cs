/*
 * Fruit-cutter settings with defaults: a slice count range of 2 to 6, a mark width range of 0.5 to
 * 1.5, and a laser speed of 0.5.
 */
namespace PatrolCafe.Config {
    public class ConfigFruitCutter : BaseMachineConfig {
        public int MinSlices = 2;
        public int MaxSlices = 6;
        public float MinMarkWidth = 0.5f;
        public float MaxMarkWidth = 1.5f;
        public float LaserSpeed = 0.5f;
    }
}
