/*
 * Central controller for the girls' magics. The constructor calls InitState on each magic and
 * creates one MagicDuration per magic. Update then advances each magic and rewrites its
 * MagicDuration, which MagicUiInfoProvider reads through GetMagicDuration. Cast routes a request
 * to the given girl's magic. For an unavailable girl who is locked behind the full-version
 * purchase, it instead sends a statistics event and opens the offer window.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Purchasing;
using PatrolCafe.Statistics;
using PatrolCafe.Ui;

namespace PatrolCafe.Magic
{
    public class MagicsModel : IMagicsModel, IModel
    {
        private readonly WindowsSpawner _windowsSpawner;
        private readonly IGirlsProgress _girlsProgress;
        private readonly List<IMagic> _magics;
        private readonly List<MagicDuration> _magicDurations = new List<MagicDuration>();
        private readonly IAPStatisticksEventsHandler _iapStatisticksEvents;
        private readonly ConfigPurchase _configPurchase;
        private readonly IPurchaseInfoProvider _purchaseInfoProvider;

        public MagicsModel
        (List<IMagic> magics, WindowsSpawner windowsSpawner, IGirlsProgress girlsProgress,
            IAPStatisticksEventsHandler iapStatisticksEvents, ConfigPurchase configPurchase,
            IPurchaseInfoProvider purchaseInfoProvider)
        {
            _windowsSpawner = windowsSpawner;
            _girlsProgress = girlsProgress;
            _magics = magics;
            _iapStatisticksEvents = iapStatisticksEvents;
            _configPurchase = configPurchase;
            _purchaseInfoProvider = purchaseInfoProvider;
            InitMagics();
        }

        /// <summary>
        /// An unavailable girl never casts. The offer opens only if she is purchasable and the full
        /// version is not owned; otherwise the call just returns.
        /// </summary>
        public void Cast(Girls girl)
        {
            if (!_girlsProgress.IsGirlAvailable(girl))
            {
                if (_configPurchase.UnlockableGirls.Contains(girl) && !_purchaseInfoProvider.IsFullVersionPurchased)
                {
                    ShowOffer();
                }

                return;
            }

            // A girl with no matching magic is ignored.
            var magic = _magics.FirstOrDefault(x => x.Girl == girl);
            if (magic == null)
            {
                return;
            }

            magic.Cast();
        }

        public void Update()
        {
            // Each magic's duration is refreshed right after that magic's own Update, so readers
            // see values from the current frame.
            foreach (var magic in _magics)
            {
                magic.Update();
                UpdateMagicsDurationAndAvailable(magic);
            }
        }

        public void LateUpdate()
        {
            foreach (var magic in _magics)
            {
                magic.LateUpdate();
            }
        }

        /// <summary>
        /// Uses First, so asking for a girl with no magic throws InvalidOperationException.
        /// </summary>
        public MagicDuration GetMagicDuration(Girls girl)
        {
            return _magicDurations.First(p => p.Girl == girl);
        }

        private void UpdateMagicsDurationAndAvailable(IMagic magic)
        {
            var magicDuration = _magicDurations.First(p => p.Girl == magic.Girl);
            var girl = magic.Girl;
            // A cast counts as possible only when the magic is in the NotActive state and the girl
            // is available.
            var isMagicAvailable = _magics.FirstOrDefault(p => p.Girl == girl).State == MagicState.NotActive;
            var isCastAvailable = isMagicAvailable && _girlsProgress.IsGirlAvailable(girl);

            magicDuration.SetNormalizedValues(GetGirlMagicNormalizedActionValue(girl), GetGirlMagicNormalizedCooldownValue(girl));
            magicDuration.SetIsAvailable(isCastAvailable);
        }

        /// <summary>
        /// Returns -1 for an unavailable girl; progress views treat any value at or below Epsilon
        /// as hidden.
        /// </summary>
        private float GetGirlMagicNormalizedActionValue(Girls girl)
        {
            if (!_girlsProgress.IsGirlAvailable(girl))
            {
                return -1f;
            }
            var magic = _magics.FirstOrDefault(p => p.Girl == girl);
            return magic.GetNormalizedActiontime();
        }

        private float GetGirlMagicNormalizedCooldownValue(Girls girl)
        {
            if (!_girlsProgress.IsGirlAvailable(girl))
            {
                return -1f;
            }
            var magic = _magics.FirstOrDefault(p => p.Girl == girl);
            return magic.GetNormalizedCooldownTime();
        }

        /// <summary>
        /// Runs once, from the constructor. The duration list mirrors the magic list, so later
        /// lookups depend on every magic having an entry.
        /// </summary>
        private void InitMagics()
        {
            foreach (var magic in _magics)
            {
                magic.InitState();
                _magicDurations.Add(new MagicDuration(magic.Girl));
            }
        }

        /// <summary>
        /// The statistics event is sent before the offer window is created.
        /// </summary>
        private void ShowOffer()
        {
            _iapStatisticksEvents.SendShowFromMagicEvent();
            _windowsSpawner.Create<OfferWindowController>();
        }
    }
}
