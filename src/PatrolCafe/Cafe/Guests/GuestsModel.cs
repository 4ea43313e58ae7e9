/*
 * Runs all guests in the cafe each frame. It spawns standard or character guests on a timer and
 * updates every guest. It then moves guests between states in response to bubble clicks and to the
 * take-order and award windows it opens, and finally drops destroyed guests. Guests never
 * coordinate among themselves. This model holds the shared slots instead: the guest whose order
 * window is open, the guest being served, the paused guest, the guest awaiting an award and the
 * character guest. Each slot is cleared when its flow ends. The checks in Update run in a fixed
 * order, and at most one bubble click is acted on per frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Audio;
using DRARITEC.MVC;
using ModestTree;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Orders;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Statistics;
using PatrolCafe.Time;
using PatrolCafe.Ui;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public class GuestsModel : IGuestsModel, IModel
    {
        private const Sound BellSound = Sound.Bell;

        private readonly List<IGuest> _guests = new List<IGuest>();
        private readonly GuestSpawner _guestSpawner;
        private readonly ConfigGuests _configGuests;
        private readonly WindowsSpawner _windowsSpawner;
        private readonly AwardFactory _awardFactory;
        private readonly ITableProvider _tableProvider;
        private readonly ITimeProvider _timeProvider;
        private readonly MagicIngredientsProgress _magicIngredientsProgress;
        private readonly AwardHandler _awardHandler;
        private readonly LevelHandler _levelHandler;
        private readonly GuestStatisticsEventHandler _guestStatisticsEvent;
        private readonly IAvailableMachinesProvider _availableMachinesProvider;
        /// <summary>
        /// Reset to CharacterSpawnSettings.Empty after a character spawns, so each
        /// SetSpawnCharacter call yields at most one character.
        /// </summary>
        private CharacterSpawnSettings _characterForSpawn;
        private TakeOrderWindowModel _takeOrderWindow;
        /// <summary>
        /// Guest whose order is offered in the take-order window; cleared when the order is taken
        /// or declined or the window closes.
        /// </summary>
        private IGuest _guestWithOrder;
        /// <summary>
        /// Guest whose order was sent back by PauseOrder; it stays here until its back-to-kitchen
        /// bubble is clicked or another guest starts waiting for an order.
        /// </summary>
        private IGuest _guestPaused;
        /// <summary>
        /// Starts at DateTime's default value, so the first spawn check passes as soon as spawning
        /// is allowed.
        /// </summary>
        private DateTime _timeLastGuestCreated;
        private Award _award;
        private AwardWindowController _awardWindow;
        private IGuest _guestWaitingForAward;
        /// <summary>
        /// Reset at the start of each Update. Once one click handler acts, the handlers after it
        /// return early, so only one bubble click is handled per frame.
        /// </summary>
        private bool _hasClick;

        public GuestsModel(
            GuestSpawner guestSpawner,
            ConfigGuests configGuests,
            ITimeProvider timeProvider,
            WindowsSpawner windowsSpawner,
            AwardFactory awardFactory,
            ITableProvider tableProvider,
            MagicIngredientsProgress magicIngredientsProgress,
            AwardHandler awardHandler,
            LevelHandler levelHandler,
            GuestStatisticsEventHandler guestStatisticsEvent,
            IAvailableMachinesProvider availableMachinesProvider)
        {
            _guestSpawner = guestSpawner;
            _configGuests = configGuests;
            _timeProvider = timeProvider;
            _windowsSpawner = windowsSpawner;
            _awardFactory = awardFactory;
            _tableProvider = tableProvider;
            _magicIngredientsProgress = magicIngredientsProgress;
            _awardHandler = awardHandler;
            _levelHandler = levelHandler;
            _availableMachinesProvider = availableMachinesProvider;
            _guestStatisticsEvent = guestStatisticsEvent;
        }

        /// <summary>
        /// Clicks are ignored while any guest is showing or hiding an order, showing an award, or
        /// waiting for its order.
        /// </summary>
        private bool CanReactToClick => _guests.All(g =>
            g.State != GuestStates.ShowingOrder &&
            g.State != GuestStates.ShowingAward &&
            g.State != GuestStates.HidingOrder &&
            g.State != GuestStates.WaitingForOrder);

        private bool CanSpawnCharacter => !_characterForSpawn.IsEmpty;

        /// <summary>
        /// The gap grows with the number of available machines. For example, 10 s with 3 machines
        /// means a new guest at most every 30 s. With 0 machines the product is 0, so this is
        /// always true.
        /// </summary>
        public bool IsTimeToSpawnNewGuest => _timeProvider.Now.Subtract(_timeLastGuestCreated).TotalSeconds >=
                                             _configGuests.DurationBetweenGuestsSeconds *
                                             _availableMachinesProvider.AvailableMachinesCount;

        public bool IsAllowedToSpawnGuests { get; set; }

        /// <summary>
        /// Returns the held guest only while it is still in ShowingOrder.
        /// </summary>
        public IGuest GuestShowingOrder =>
            _guestWithOrder == null || _guestWithOrder.State != GuestStates.ShowingOrder
                ? null
                : _guestWithOrder;

        public IGuest GuestOrdered { get; private set; }

        public IEnumerable<IGuest> Guests => _guests;

        public int AwardedGuestsCount { get; private set; }
        public IGuest GuestCharacter { get; private set; }

        /// <summary>
        /// The handlers below react to states that guests set during their own Update, so guests
        /// are updated first.
        /// </summary>
        public void Update()
        {
            _hasClick = false;

            CheckForSpawn();

            foreach (var guest in _guests)
            {
                guest.Update();
            }


            CheckOrderBubbleClicked();
            CheckAwardBubbleClicked();
            CheckBackToKitchenBubbleClicked();

            CheckIfGuestGiveOrder();
            CheckForGuestOrdered();

            CheckOrderWindowIsClosed();

            CheckOrderIsTaken();
            CheckOrderIsDeclined();

            CheckShowingAward();

            CheckAwardWindow();

            CheckCharacterGuestFinishedEating();

            RemoveDestroyedGuests();
        }

        public void LateUpdate()
        {
            foreach (var guest in _guests)
            {
                guest.LateUpdate();
            }
        }

        /// <summary>
        /// No free-table check happens here; CheckForSpawn tests FreeTable before calling this
        /// overload.
        /// </summary>
        public IGuest SpawnGuestStandard()
        {
            var guest = _guestSpawner.SpawnGuestToTable(_tableProvider.FreeTable);
            AddNewGuest(guest);
            SoundExtensions.Play(Sound.Bell);
            return guest;
        }

        public IGuest SpawnGuestStandard(IOrder order)
        {
            var guest = _guestSpawner.SpawnGuest(_tableProvider.FreeTable, order);
            AddNewGuest(guest);
            SoundExtensions.Play(Sound.Bell);
            return guest;
        }

        public void SpawnCharacter()
        {
            if (!CanSpawnCharacter)
                return;

            SoundExtensions.Play(Sound.Bell);

            // Character guests sit at a table set aside for that character rather than at any free
            // table.
            var characterTable = _tableProvider.GetCharacterTable(_characterForSpawn.Character);

            var character = _guestSpawner.SpawnGuestCharacterToTable(
                characterTable,
                _characterForSpawn.Character,
                _characterForSpawn.MachinesForQuest,
                _characterForSpawn.MagicIngredients);
            GuestCharacter = character;
            AddNewGuest(character);
            _characterForSpawn = CharacterSpawnSettings.Empty;
        }

        public void SetSpawnCharacter(
            GuestCharacters character,
            List<MachineTypes> machine,
            float chance,
            int guestsBeforeCharacter,
            List<IngredientAtKitchen> magicIngredients
        )
        {
            _characterForSpawn = new CharacterSpawnSettings(character, machine, chance, guestsBeforeCharacter, magicIngredients);
        }

        public void GatherAllAwards()
        {
            // Collects every award bubble at once without opening award windows. Each one is
            // counted toward AwardedGuestsCount, which feeds the character spawn chance.
            var guests = _guests.Where(g => g.State == GuestStates.ShowingAwardBubble);
            foreach (var guest in guests)
            {
                var award = _awardFactory.Create(guest.Order);
                _awardHandler.HandleAward(award);
                _levelHandler.HandleExp();
                guest.State = GuestStates.HidingAwardBubble;
                AwardedGuestsCount++;
            }
        }

        public void PauseOrder()
        {
            // Precondition: a guest is being served. That guest moves to its back-to-kitchen
            // bubble and is held as the paused guest.
            _guestPaused = GuestOrdered;
            _guestPaused.State = GuestStates.ShowingBackToKitchen;
            GuestOrdered = null;
        }

        private void CheckOrderBubbleClicked()
        {
            if (_hasClick || !CanReactToClick)
                return;

            var guest = _guests.FirstOrDefault(g => g.State == GuestStates.OrderBubbleClicked);
            if (guest == null)
                return;

            _hasClick = true;
            // A click on the character guest's bubble uses up the frame's click but leaves the
            // character's state unchanged.
            if (guest != GuestCharacter)
            {
                guest.State = GuestStates.ShowingOrder;
            }
        }

        private void CheckAwardBubbleClicked()
        {
            if (_hasClick || !CanReactToClick)
                return;

            var guest = _guests.FirstOrDefault(g => g.State == GuestStates.AwardBubbleClicked);
            if (guest == null)
                return;

            _hasClick = true;
            
            if (guest != GuestCharacter)
            {
                guest.State = GuestStates.ShowingAward;
            }
        }

        private void CheckBackToKitchenBubbleClicked()
        {
            if (_hasClick || !CanReactToClick)
                return;

            // Only the paused guest can own a back-to-kitchen bubble. Clicking it hides the order
            // and releases the pause.
            if (_guestPaused == null ||
                _guestPaused.State != GuestStates.BackToKitchenBubbleClicked)
            {
                return;
            }

            _hasClick = true;
            _guestPaused.State = GuestStates.HidingOrder;
            _guestPaused = null;
        }

        private void CheckForSpawn()
        {
            if (!IsAllowedToSpawnGuests || !IsTimeToSpawnNewGuest)
                return;

            // The timer restarts even when no table is free, so a missed spawn waits a full
            // interval.
            _timeLastGuestCreated = _timeProvider.Now;

            // A character spawns instead of a normal guest when a 0–99 roll is below ChanceStep ×
            // awarded guests, or once the awarded count reaches GuestsBeforeCharacter. For
            // example, ChanceStep 5 after 4 awards gives a 20% chance.
            if (CanSpawnCharacter && (UnityEngine.Random.Range(0, 100) < _characterForSpawn.ChanceStep * AwardedGuestsCount || AwardedGuestsCount >= _characterForSpawn.GuestsBeforeCharacter))
            {
                SpawnCharacter();
                return;
            }

            if (_tableProvider.FreeTable != null)
                SpawnGuestStandard();
        }

        private void AddNewGuest(IGuest guest)
        {
            _guests.Add(guest);
        }

        private void CheckIfGuestGiveOrder()
        {
            if (_guestWithOrder != null)
                return;

            // The first guest in ShowingOrder is recorded even while a window is already open, but
            // a new window is opened only when none exists.
            _guestWithOrder = _guests.FirstOrDefault(g => g.State == GuestStates.ShowingOrder);
            if (_guestWithOrder == null || _takeOrderWindow != null)
                return;
            
            var data = new TakeOrderWindowData(_guestWithOrder.Order);
            var widonwController = _windowsSpawner.CreateWithData<TakeOrderWindowController, TakeOrderWindowData>(data);
            _takeOrderWindow = widonwController.Model;
        }

        private void CheckOrderIsTaken()
        {
            if (_takeOrderWindow == null ||
                !_takeOrderWindow.IsClickedTakeOrderButton)
            {
                return;
            }

            // Taking the order hides the guest's order bubble and frees both the window and the
            // guest slot.
            _guestWithOrder.State = GuestStates.HidingOrder;
            _takeOrderWindow.Close();
            _takeOrderWindow = null;
            _guestWithOrder = null;
        }

        private void CheckOrderIsDeclined()
        {
            if (_takeOrderWindow == null ||
                !_takeOrderWindow.IsClickedDeclineOrderButton)
            {
                return;
            }

            // Declining counts as a rejection and sends the guest straight to FinishedEating
            // without a meal.
            _guestStatisticsEvent.SendRejectEvents();

            _guestWithOrder.State = GuestStates.FinishedEating;
            _takeOrderWindow.Close();
            _guestWithOrder = null;
            _takeOrderWindow = null;
        }

        /// <summary>
        /// Handles a window that closed without a take or decline: the guest returns to AtTable.
        /// Take and decline clear the window right after closing it, so this check does not fire
        /// for them.
        /// </summary>
        private void CheckOrderWindowIsClosed()
        {
            if (_guestWithOrder == null ||
                _takeOrderWindow == null ||
                _takeOrderWindow.State != WindowStates.Closed)
            {
                return;
            }

            _guestWithOrder.State = GuestStates.AtTable;
            _guestWithOrder = null;
            _takeOrderWindow = null;
        }

        private void CheckForGuestOrdered()
        {
            // The served guest stays in GuestOrdered until its order is given. At that point the
            // ingredients of each magic recipe are subtracted from progress and the slot is freed.
            if (GuestOrdered != null
            )
            {
                if (GuestOrdered.Order.State != OrderProgressState.GivenToGuest)
                    return;
                
                GuestOrdered.Order.KitchenRecipes.Where(r => r.IsMagicRecipe).ForEach(r =>
                    r.MagicIngredients.ForEach(i => _magicIngredientsProgress.SubtractIngredients(i.Ingredient.Id, i.Count)));

                GuestOrdered = null;
            }

            // If a different guest starts waiting for an order while another is paused, the paused
            // guest's order is reset and that guest goes back to AtTable.
            GuestOrdered = _guests.FirstOrDefault(g => g.State == GuestStates.WaitingForOrder);

            if (GuestOrdered == null || _guestPaused == null ||
                ReferenceEquals(GuestOrdered, _guestPaused))
            {
                return;
            }

            _guestPaused.Order.Reset();
            _guestPaused.State = GuestStates.AtTable;
            _guestPaused = null;
        }

        private void CheckShowingAward()
        {
            // Only one award window is open at a time; other guests showing awards wait until it
            // closes.
            if (_awardWindow != null)
                return;

            _guestWaitingForAward = _guests.FirstOrDefault(g => g.State == GuestStates.ShowingAward);
            if (_guestWaitingForAward == null)
                return;

            var award = _awardFactory.Create(_guestWaitingForAward.Order);
            _awardWindow =
                _windowsSpawner.CreateWithData<AwardWindowController, AwardWindowData>(
                    new AwardWindowData(award, _guestWaitingForAward.Order.DurationCooking)); 
            
            // The stars event is sent when the window opens, before the player closes it.
            _guestStatisticsEvent.SendStarsResultEvent(award.Level);
        }

        private void CheckAwardWindow()
        {
            if (_awardWindow == null)
                return;

            // Once the award window closes, the guest hides its award bubble and counts toward
            // AwardedGuestsCount.
            if (_awardWindow.Model.State == WindowStates.Closed)
            {
                _awardWindow = null;
                _guestWaitingForAward.State = GuestStates.HidingAwardBubble;
                _guestWaitingForAward = null;
                _award = null;
                AwardedGuestsCount++;
            }
        }

        private void CheckCharacterGuestFinishedEating()
        {
            if (GuestCharacter == null ||
                GuestCharacter.State != GuestStates.FinishedEating)
            {
                return;
            }

            foreach (var guest in _guests)
            {
                if (ReferenceEquals(guest, GuestCharacter))
                    continue;

                // Depends on the enum's numeric order: every state from ShowingOrder through
                // ShowingAward drops back to SittingWithNoOrder when the character has finished
                // eating.
                if (guest.State >= GuestStates.ShowingOrder && guest.State <= GuestStates.ShowingAward)
                {
                    guest.State = GuestStates.SittingWithNoOrder;
                }
            }

            // A take-order window whose state is at or before Opened in the enum order is closed,
            // along with its guest slot.
            if (_takeOrderWindow != null && _takeOrderWindow.State <= WindowStates.Opened)
            {
                _takeOrderWindow.Close();
                _takeOrderWindow = null;
                _guestWithOrder = null;
            }
        }

        private void RemoveDestroyedGuests()
        {
            // GuestCharacter is held outside the list, so it is cleared on its own once destroyed.
            _guests.RemoveAll(g => g.State == GuestStates.Destroyed);
            if (GuestCharacter != null && GuestCharacter.State == GuestStates.Destroyed)
            {
                GuestCharacter = null;
            }
        }
    }
}
