/*
 * Read-only data for the girl level bar: current level, next level, whether the bar is maxed out,
 * and fill progress. GirlWindowModel.SetLevelBar builds it and GirlWindowLevelBarView displays it.
 */
namespace PatrolCafe.Ui
{
    public class GirlWindowLevelBar
    {
        public GirlWindowLevelBar(int currentlevel, int nextLevel, bool isMaxedOut, float progress)
        {
            CurrentLevel = currentlevel;
            NextLevel = nextLevel;
            IsMaxedOut = isMaxedOut;
            Progress = progress;
        }

        public int CurrentLevel { get; private set; }
        public int NextLevel { get; private set; }
        public bool IsMaxedOut { get; private set; }
        public float Progress { get; private set; }
    }
}
