/*
 * Session view of girl progress that combines the saved GirlsProgress with a GirlsTempProgress.
 * Only availability is staged: SetGirlAvailable goes to the temporary list and IsGirlAvailable
 * checks both sources. Level, experience, clothes, hair and gift times read from and write to the
 * permanent part directly, so they are kept even if the temporary progress is reset.
 */
using System;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.PlayerProgress
{
    public class GirlsProgressWithTemp : IGirlsProgress
    {
        private readonly GirlsProgress _girlsProgress;
        private readonly GirlsTempProgress _girlsTempProgress;

        public GirlsProgressWithTemp(GirlsProgress girlsProgress, GirlsTempProgress girlsTempProgress)
        {
            _girlsProgress = girlsProgress;
            _girlsTempProgress = girlsTempProgress;
        }

        /// <summary>
        /// Level and experience changes made through this class are immediate and are not undone by
        /// a reset of the temporary progress.
        /// </summary>
        public int Experience => _girlsProgress.Experience;
        public int Level => _girlsProgress.Level;
        public void IncreaseExp(int count)
        {
            _girlsProgress.IncreaseExp(count);
        }

        public int GetGirlLevel(Girls girl)
        {
            return _girlsProgress.GetGirlLevel(girl);
        }

        public void IncreaseLevel()
        {
            _girlsProgress.IncreaseLevel();
        }

        public void UpdateGirlLevel(Girls girl)
        {
            _girlsProgress.UpdateGirlLevel(girl);
        }

        public bool IsGirlAvailable(Girls girl)
        {
            // True if the girl is either saved as available or staged this session.
            return _girlsProgress.IsGirlAvailable(girl) || _girlsTempProgress.IsGirlAvailable(girl);
        }

        public void SetGirlAvailable(Girls girl)
        {
            // Staged only; the girl becomes available in GirlsProgress, with her level set, when
            // the temporary progress is merged.
            _girlsTempProgress.SetGirlAvailable(girl);
        }

        public ClothesTypes GetGirlCloth(Girls girl)
        {
            return _girlsProgress.GetGirlCloth(girl);
        }

        public void SetGirlCloth(Girls girl, ClothesTypes cloth)
        {
            _girlsProgress.SetGirlCloth(girl, cloth);
        }

        public ClothesTypes GetGirlHair(Girls girl)
        {
            return _girlsProgress.GetGirlHair(girl);
        }

        public void SetGirlHair(Girls girl, ClothesTypes hair)
        {
            _girlsProgress.SetGirlHair(girl, hair);
        }

        public DateTime GetLastGiftCallTime(Girls girl)
        {
            return _girlsProgress.GetLastGiftCallTime(girl);
        }

        public void SetLastGiftCallTime(Girls girl, DateTime dateTime)
        {
            _girlsProgress.SetLastGiftCallTime(girl, dateTime);
        }
    }
}
