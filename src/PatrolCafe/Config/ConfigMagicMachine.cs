/*
 * Magic-machine settings; holds only a completion delay, which defaults to 5.
 */
namespace PatrolCafe.Config {
    public class ConfigMagicMachine : BaseMachineConfig {
        public float CompleteCookingDelay = 5f;
    }
}
