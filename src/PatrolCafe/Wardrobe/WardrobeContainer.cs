/*
 * Sends each girl's dress and hair changes to every wardrobe model in its list. Dress changes also
 * update the bonus container, before the models. At construction it applies each girl's saved
 * dress and hair from progress.
 */
using System;
using System.Collections.Generic;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.PlayerProgress;

namespace PatrolCafe.Wardrobe
{
    public class WardrobeContainer : IWardrobeModel
    {
        private readonly List<IWardrobeModel> _models;
        private readonly WardrobeBonusContainer _bonusContainer;

        public WardrobeContainer(List<IWardrobeModel> models, IGirlsProgress girlsProgress, WardrobeBonusContainer bonusContainer) 
        {
            _models = models;
            _bonusContainer = bonusContainer;

            // Runs last, after both fields are set, because UpdateDress uses them.
            Init(girlsProgress);
        }

        // PRIVATE METHODS ================================================================================ PRIVATE METHODS
        private void Init(IGirlsProgress girlsProgress)
        {
            foreach (Girls girl in Enum.GetValues(typeof(Girls)))
            {
                // Girls.None names no girl and gets no saved clothes.
                if (girl == Girls.None) continue;

                var dress = girlsProgress.GetGirlCloth(girl);
                var hair = girlsProgress.GetGirlHair(girl);
                UpdateDress(girl, dress);
                UpdateHair(girl, hair);
            }
        }
        
        public void UpdateDress(Girls girl, ClothesTypes dress)
        {
            // The bonus is updated before the models; hair changes never touch the bonus.
            _bonusContainer.UpdateBonus(girl, dress);
            foreach (var model in _models)
            {
                model.UpdateDress(girl, dress);
            }
        }

        public void UpdateHair(Girls girl, ClothesTypes hair)
        {
            foreach (var model in _models)
            {
                model.UpdateHair(girl, hair);
            }
        }
    }
}
