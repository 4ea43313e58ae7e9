/*
 * Holds per-girl settings and shared girl tuning behind IConfigGirls. The constructor seeds
 * GirlSettings with one entry for each Girls value except None; serialized data that Unity loads
 * afterwards replaces that list. Every per-girl getter goes through GetGirlSetting, which scans
 * the list and throws a UnityException when a girl has no entry, so a missing entry shows up as an
 * exception rather than a null. Tool prefabs are resolved separately, by delegating to
 * GirlToolPrefabs.
 */
using System;
using System.Collections.Generic;
using PatrolCafe.Cafe.Girls;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigGirls : ScriptableObject, IConfigGirls
    {
        #region fields

        [SerializeField]
        private float _roamIdleCallPeriod;

        [SerializeField]
        private float _rotationSpeed;

        [SerializeField]
        private int _giftPeriod;

        /// <summary>
        /// Public and serialized directly, unlike the private fields around it; the constructor
        /// fills it with defaults.
        /// </summary>
        public List<GirlSettings> GirlSettings;

        /// <summary>
        /// Both gift ingredient counts default to 1.
        /// </summary>
        [SerializeField]
        private int _giftIngredientsCount = 1;

        [SerializeField]
        private int _giftIngredientsCountFullVersion = 1;

        #endregion

        #region fields

        public GirlToolPrefabs GirlToolPrefabs = new GirlToolPrefabs();

        /// <summary>
        /// By default Roam, Tray and Order each have weight 1, so the three states start out equal.
        /// </summary>
        public List<GirlStateWeight> StateWeights = 
            new List<GirlStateWeight>
            {
                new GirlStateWeight{State = GirlStates.Roam, Weight = 1},
                new GirlStateWeight{State = GirlStates.Tray, Weight = 1},
                new GirlStateWeight{State = GirlStates.Order, Weight = 1}
            };

        #endregion

        #region constructors

        /// <summary>
        /// Enum.GetValues returns every declared Girls value in turn, so a newly created asset
        /// starts with one GirlSettings for each girl.
        /// </summary>
        public ConfigGirls()
        {
            GirlSettings = new List<GirlSettings>();

            foreach (Girls girl in Enum.GetValues(typeof(Girls)))
            {
                // None is skipped, so it never gets a settings entry from this constructor.
                if (girl == Girls.None)
                {
                    continue;
                }

                var gSetting = new GirlSettings(girl);
                GirlSettings.Add(gSetting);
            }
        }

        #endregion

        #region public

        public int GiftIngredientsCount
        {
            get { return _giftIngredientsCount; }
            set { _giftIngredientsCount = value; }
        }

        public int GiftIngredientsCountFullVersion
        {
            get { return _giftIngredientsCountFullVersion; }
            set { _giftIngredientsCountFullVersion = value; }
        }

        public float RoamIdleCallPeriod
        {
            get { return _roamIdleCallPeriod; }
            set { _roamIdleCallPeriod = value; }
        }

        public float RotationSpeed
        {
            get { return _rotationSpeed; }
            set { _rotationSpeed = value; }
        }

        public int GiftPeriod
        {
            get { return _giftPeriod; }
            set { _giftPeriod = value; }
        }

        /// <summary>
        /// Treats _giftPeriod as seconds: for example, 3600 gives a one-hour TimeSpan. The value is
        /// computed on each read, so it follows later changes to GiftPeriod.
        /// </summary>
        public TimeSpan GiftPeriodSpan => TimeSpan.FromSeconds(_giftPeriod);

        public IngredientId GetGirlMagicIngredientId(Girls girl)
        {
            var girlSetting = GetGirlSetting(girl);
            return girlSetting.MagicIngredientId;
        }

        public GirlView GetGirlPrefab(Girls girl)
        {
            var girlSetting = GetGirlSetting(girl);
            return girlSetting.PrefabView;
        }

        public GirlFirstShowSettings GetFirstShowSettings(Girls girl)
        {
            return GetGirlSetting(girl).FirstShowSettings;
        }

        public string GetGirlNameLocKey(Girls girl)
        {
            var girlSetting = GetGirlSetting(girl);
            return girlSetting.NameLocKey;
        }

        public string GetGirlDescriptionLocKey(Girls girl)
        {
            var girlSetting = GetGirlSetting(girl);
            return girlSetting.DescriptionLocKey;
        }

        /// <summary>
        /// Forwards to GirlToolPrefabs without touching GirlSettings, so unlike the getters above
        /// it does not go through GetGirlSetting's exception.
        /// </summary>
        public GameObject GetTool(GirlTools tool, Girls girl)
        {
            return GirlToolPrefabs.GetTool(tool, girl);
        }

        #endregion
        /// <summary>
        /// Returns the first entry whose Girl matches, so any duplicates after it are ignored. A
        /// miss throws a UnityException that names the girl instead of returning null, so every
        /// public per-girl getter fails at once for an unconfigured girl, including Girls.None when
        /// no entry was added for it.
        /// </summary>
        private GirlSettings GetGirlSetting(Girls girl)
        {
            var girlSetting = GirlSettings.FirstOrDefault(x => x.Girl == girl);

            if (girlSetting == null)
            {
                throw new UnityException(string.Format("Looks like there is no prefab in girls config for {0}. Try check that one out.", girl.ToString()));
            }

            return girlSetting;
        }
    }
}
