/*
 * Input for the level-up window: the level reached and the girl who reached it.
 */
namespace PatrolCafe.Ui
{
    public class LevelUpWindowData : BaseWindowData
    {
        public LevelUpWindowData(int level, Cafe.Girls.Girls girl)
        {
            Level = level;
            Girl = girl;
        }

        public int Level { get; private set; }
        public Cafe.Girls.Girls Girl { get; private set; }
    }
}
