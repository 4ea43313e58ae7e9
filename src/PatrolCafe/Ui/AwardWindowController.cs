/*
 * Copies the award model's money, multipliers, level, smile faces and magic ingredient into the
 * view once at construction, along with the time provider that the view's reveal timing needs.
 * After each late update it hands a take-award click to the model.
 */
using System;
using UnityEngine;
using PatrolCafe.Time;

namespace PatrolCafe.Ui
{
    public class AwardWindowController : BaseWindowController<AwardWindowModel, AwardWindowView>
    {
        public AwardWindowController(AwardWindowModel model, AwardWindowView view, ITimeProvider timeProvider) 
            : base(model, view)
        {
            View.SetMoney(Model.Money, Model.MoneyMultipliers);

            View.Level = Model.Level;
            View.SetSmileFaces(Model.ConfigAwards);
            View.TimeProvider = timeProvider;
            View.SetMagicIngredient(Model.HasMagicIngredient ? Model.MagicIngredeint : null);
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();
            if (View.IsButtonTakeAwardClicked)
            {
                Model.HandleAward();
            }
        }
    }
}
