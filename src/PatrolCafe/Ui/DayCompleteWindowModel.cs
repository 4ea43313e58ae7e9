/*
 * Supplies the day summary window with its data. Money, ingredient counts and the magic item come
 * from DayStatisticsHandler; names and icons come from the ingredient and magic item configs. Day
 * is fixed from the window data, while Money and HasMagicItem are read from the handler on every
 * access.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using PatrolCafe.PlayerProgress;

namespace PatrolCafe.Ui
{
	/// <summary>
	/// Icon and localized name of the day's magic item; a default instance holds null for both.
	/// </summary>
	public struct DayCompleteWindowMagicItemView
	{
		public Sprite Icon;
		public string Name;
		public DayCompleteWindowMagicItemView(Sprite icon, string name)
		{
			Icon = icon;
			Name = name;
		}
	}
	
    public class DayCompleteWindowModel : BaseInitableWindowModel<DayComleteWindowData>
    {
        public int Day { get; private set; }
        
        private readonly ConfigIngredients _configIngredients;
        private readonly ConfigMagicItems _configMagicItems;
        private readonly DayStatisticsHandler _dayStatisticsHandler;

        public override bool CanBeClosedWithBack => true;
        public override bool IsClosingWithBackBlocked => false;
        public bool HasMagicItem => _dayStatisticsHandler.HasMagicItem;
        public int Money => _dayStatisticsHandler.DayMoney;

        public DayCompleteWindowModel(ConfigIngredients configIngredients,
                                      ConfigMagicItems configMagicItems,
                                      DayStatisticsHandler dayStatisticsHandler,
                                      DayComleteWindowData windowData) : base(windowData)
        {
            _configIngredients = configIngredients;
            _configMagicItems = configMagicItems;
            _dayStatisticsHandler = dayStatisticsHandler;
            
            Day = windowData.Day;
        }

        public IEnumerable<MagicIngredient> GetMagicIngredientViews()
        {
            // Only the ingredients the config lists for the Machine7_Magic machine are reported.
            var ingredients = _configIngredients.IngredientsOfMachine(MachineTypes.Machine7_Magic);
            // Select is deferred, so the handler's counts are read each time the sequence is
            // enumerated, not when this method returns.
            return ingredients.Select(i => new MagicIngredient(i.Id, _dayStatisticsHandler.GetIngredientCount(i.Id)));
        }

        public DayCompleteWindowMagicItemView GetMagicItemView()
        {
	        var settings = _configMagicItems.GetMagicItemSettings(_dayStatisticsHandler.MagicItem);
	        // An unknown item logs an error and returns an empty view with a null sprite and a
	        // null name instead of throwing.
	        if (settings == null)
	        {
		        Debug.LogError("You are trying to get not existing item!");
		        return new DayCompleteWindowMagicItemView();
	        }
	        
	        return new DayCompleteWindowMagicItemView(settings.ItemIcon, UnityUi.Localization.Localization.Get(settings.LocalizationKey));
        }
    }
}
