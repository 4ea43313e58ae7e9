/*
 * Keeps the state of one cafe table and builds the dish, cutlery and dirty-dish content groups
 * that are rendered on it. Food is built from the recipes of the order provider given to InitFood,
 * placed at slot offsets rotated into the seated guest's frame. Removing the food swaps those
 * groups for dirty-dish versions. While the table is Dirty, each Update measures how long it has
 * been dirty and raises a bubble after a configured pause. Cleaning returns the table to Free and
 * shows an effect; non-manual cleans also grant a reward chosen by the config. AssignGuest and
 * InitFood must run before SpawnFoodOnTable.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using DRARITEC.Audio;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;

using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using PatrolCafe.Orders;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;

using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class TableModel : BaseModelWithProperties, ITableModel
    {
        // Parameters
        public ChangableProperty<TableStates> State { get; private set; }
        /// <summary>
        /// CheckDirty sets this to true once the table has stayed dirty past the configured pause.
        /// Only Clean sets it back to false.
        /// </summary>
        public ChangableProperty<bool> HasDirtyBubble { get; private set; }

        public bool IsOccupiedByGirl { get; private set; }
        public bool IsServedByGirl { get; private set; }
        
        public bool IsReadyToRemoveFood { get; set; }
        /// <summary>
        /// Fraction of the required taps done so far. For example, 2 taps out of 5 gives 0.4, and
        /// the value drops back to 0 when Click reaches the threshold.
        /// </summary>
        public float CleanProgress => _currentTapsCount / (float) _configTables.TapsRequired;

        public WayPoint GirlsTablePoint { get; set; }
        public WayPoint GuestTargetPoint { get; set; }

        public Vector3 CleanFxPos { get; set; }
        public Vector3 BubblePosition { get; set; }

        public WayPoint[] WayPoints { get; set; }
        public GuestPlacement[] GuestPlacements { get; private set; }
        public IGuest Guest { get; private set; }
        
        public string Name { get; set; }
        public TableContent[] TableContents { get; private set; }
        
        // Data
        public List<GameObject> DirtyDishes { get; private set; }
        
        // Services
        private readonly ConfigTables _configTables;
        private readonly ConfigCutlery _configCutlery;
        private readonly ITimeProvider _timeProvider;
        /// <summary>
        /// Both spawners are used only when a clean grants effects and rewards.
        /// </summary>
        private readonly TableCleanFxSpawner _cleanFxSpawner;
        private readonly TableCleanRewardSpawner _rewardSpawner;
        private readonly ConfigIngredients _configIngredients;
        private readonly MagicIngredientsProgress _magicIngredientsProgress;
        private readonly DayStatisticsHandler _dayStatisticsHandler;
        private readonly IMoney _money;
        
        /// <summary>
        /// Counts taps since the threshold was last reached. Clean does not reset it; only Click
        /// does, when the count reaches TapsRequired.
        /// </summary>
        private int _currentTapsCount;
        /// <summary>
        /// World position and rotation of the guest, captured when food is spawned. Dirty dishes
        /// and cutlery reuse this snapshot, so they land where the food was even if the guest has
        /// moved since.
        /// </summary>
        private WayPoint _realGuestPoint;
        
        /// <summary>
        /// Set by InitFood. Until then KitchenRecipes is null, and building food leaves
        /// TableContents null.
        /// </summary>
        private IOrderRecipesProvider _orderRecipesProvider;
        private Sound _ingredientRewardSound;
        private Sound _moneyRewardSound;
        
        private IKitchenRecipe[] KitchenRecipes => _orderRecipesProvider?.Recipes;

        /// <summary>
        /// Time at which CheckDirty saw the state switch to Dirty. It is the reference point for
        /// the bubble delay.
        /// </summary>
        private DateTime _timeChangedToDirty;

        public TableModel(ConfigTables configTables, 
            ConfigCutlery configCutlery,
            ITimeProvider timeProvider,
            TableCleanFxSpawner cleanFxSpawner,
            TableCleanRewardSpawner rewardSpawner,
            ConfigIngredients configIngredients,
            MagicIngredientsProgress magicIngredientsProgress,
            DayStatisticsHandler dayStatisticsHandler,
            IMoney money)
        {
            _configTables = configTables;
            _configCutlery = configCutlery;
            _timeProvider = timeProvider;
            _cleanFxSpawner = cleanFxSpawner;
            _rewardSpawner = rewardSpawner;
            _configIngredients = configIngredients;
            _magicIngredientsProgress = magicIngredientsProgress;
            _dayStatisticsHandler = dayStatisticsHandler;
            _money = money;
            _moneyRewardSound = Sound.CoinСounting;
            _ingredientRewardSound = Sound.MagicReward;
            
            // A new table starts Free with no bubble and an empty dirty dish list.
            State = this.CreateProperty(TableStates.Free, UpdateTypes.LateUpdated);
            HasDirtyBubble = this.CreateProperty(false, UpdateTypes.LateUpdated);
            DirtyDishes = new List<GameObject>();
        }
        
        /// <summary>
        /// Each frame this runs the base property update and then the dirty-bubble timer.
        /// </summary>
        public override void Update()
        {
            base.Update();
            CheckDirty();
        }

        /// <summary>
        /// Requires a guest to be assigned, because the guest's transform is read before anything
        /// else. Each new group is marked Created with null parents, which means it sits on the
        /// table and is not held.
        /// </summary>
        public void SpawnFoodOnTable()
        {
            // fix position parenting
            _realGuestPoint = new WayPoint(Guest.GuestTransform.position, Guest.GuestTransform.rotation);
            
            // If there are no recipes or none could be placed, nothing is created.
            SetFoodTableContents();
            if(TableContents == null)
                return;
            
            foreach (var content in TableContents)
            {
                content.State.Value = TableContentStates.Created;
                content.SetParent(null);
                content.SetInteractiveObjectsParent(null);
            }
        }

        /// <summary>
        /// The food groups are marked Destroyed before TableContents is replaced. This way their
        /// observers see the removal before the dirty-dish groups, already Created, take their
        /// place.
        /// </summary>
        public void RemoveFoodFromTable()
        {
            if(TableContents == null)
                return;
            
            foreach (var content in TableContents)
            {
                content.State.Value = TableContentStates.Destroyed;
            }

            SetDirtyDishesTableContents();
        }

        /// <summary>
        /// Only the first group with this eating type is moved to the given parent. If two recipes
        /// share a type, the second cannot be taken this way.
        /// </summary>
        public void TakeFromTable(EatingAnimationTypes type, Transform parent)
        {
            var tableContent = TableContents.FirstOrDefault(tc => tc.EatingAnimationType == type);
            if (tableContent == null)
            {
                Debug.LogErrorFormat("Can't take {0}", type.ToString());
                return;
            }

            tableContent.SetInteractiveObjectsParent(parent);
        }

        /// <summary>
        /// A null interactive parent means the object is back on the table.
        /// </summary>
        public void ReturnToTable(EatingAnimationTypes type)
        {
            var tableContent = TableContents.FirstOrDefault(tc => tc.EatingAnimationType == type);
            if (tableContent == null)
            {
                Debug.LogErrorFormat("Can't return {0}", type.ToString());
                return;
            }

            tableContent.SetInteractiveObjectsParent(null);
        }

        /// <summary>
        /// Unlike the single-type version, this tolerates a table with no contents.
        /// </summary>
        public void ReturnToTableAll()
        {
            if(TableContents == null)
                return;
            
            foreach (var tableContent in TableContents)
            {
                tableContent.SetInteractiveObjectsParent(null);
            }
        }
        
        public void OccupyByGirl(bool isOccupied)
        {
            IsOccupiedByGirl = isOccupied;
        }

        public void MarkServedByGirl(bool isServed)
        {
            IsServedByGirl = isServed;
        }

        /// <summary>
        /// The call is ignored unless the table is Dirty, so repeated or late calls do nothing.
        /// Effects and rewards are handled first; then the state, contents and bubble are reset.
        /// </summary>
        public void Clean(TableCleanTypes cleanType)
        {
            if (State.Value != TableStates.Dirty)
                return;

            ProceedFxAndRewards(cleanType);
            
            State.Value = TableStates.Free;
            // Dropping the contents also drops the dirty-dish groups built by RemoveFoodFromTable.
            TableContents = null;
            HasDirtyBubble.Value = false;
        }
        
        public void AssignGuest(IGuest guest)
        {
            Guest = guest;
        }

        /// <summary>
        /// Must run before food is spawned. Both the recipes and the slot offsets used for
        /// placement come from here.
        /// </summary>
        public void InitFood(IOrderRecipesProvider orderRecipesProvider, GuestPlacement[] guestPlacements)
        {
            _orderRecipesProvider = orderRecipesProvider;
            GuestPlacements = guestPlacements;
        }
        
        /// <summary>
        /// Every tap counts, even on a table that is not Dirty. With TapsRequired at 3, taps 1 and
        /// 2 only count. Tap 3 resets the count and, if the table is Dirty, cleans it as Manual,
        /// which grants no reward.
        /// </summary>
        public void Click()
        {
            _currentTapsCount++;
            if(_currentTapsCount < _configTables.TapsRequired) return;
            _currentTapsCount = 0;
            
            if (State.Value == TableStates.Dirty)
                Clean(TableCleanTypes.Manual);
        }

        /// <summary>
        /// Builds one group per kitchen recipe. A recipe with no prefab or no matching guest
        /// placement is logged and skipped. If every recipe is skipped, the result is an empty
        /// array, not null.
        /// </summary>
        private void SetFoodTableContents()
        {
            if (KitchenRecipes == null || !KitchenRecipes.Any())
            {
                TableContents = null;
                return;
            }
            
            var contents = new List<TableContent>();
            foreach (var kr in KitchenRecipes)
            {
                var recipe = kr.Recipe;
                // A recipe that cannot be eaten always goes to the SecondDish slot, whatever
                // placement type the recipe itself has.
                var tablePlacementType = kr.CanBeEaten ? recipe.TablePlacementType : TablePlacementTypes.SecondDish;
                var guestPlacement = GuestPlacements.FirstOrDefault(p => p.PlacementType == tablePlacementType);

                if (recipe.RecipePrfb == null || guestPlacement == null)
                {
                    Debug.LogErrorFormat("There is no prefab for recipe {0} or guest placement isn't set {1}", recipe.Id, guestPlacement);
                    continue;
                }

                // The slot offset is relative to the guest and is turned into a world point using
                // the guest snapshot.
                var garsonFoodPoint = GetPointForTableData(guestPlacement.Position, Quaternion.Euler(guestPlacement.Rotation),
                    _realGuestPoint.Position, _realGuestPoint.Rotation);
                
                var tableData = new TableObjectData(recipe.RecipePrfb, garsonFoodPoint.Position, garsonFoodPoint.Rotation);
                    
                var eatingAnimationType = recipe.EatingAnimationType;
                var state = this.CreateProperty<TableContentStates>(UpdateTypes.LateUpdated);
                
                TableContent newContent;
                // For Fork and Spoon in a main slot, the cutlery is the interactive object and the
                // dish is a static extra; in the SecondDish slot the dish is the only object. For
                // Desert, the dish is interactive and a dessert plate is the extra. Any other
                // type, such as a drink, is just the dish as the interactive object.
                switch (eatingAnimationType)
                {
                    case EatingAnimationTypes.Fork:
                        if (tablePlacementType == TablePlacementTypes.SecondDish)
                        {
                            newContent = new TableContent(eatingAnimationType, state, tableData);
                        }
                        else
                        {
                            var forkData = GetTableObjectDataForCutlery(CutleryTypes.Fork);
                            newContent = new TableContent(eatingAnimationType, state, forkData, new[] {tableData});
                        }
                        break;
                    case EatingAnimationTypes.Spoon:
                        if (tablePlacementType == TablePlacementTypes.SecondDish)
                        {
                            newContent = new TableContent(eatingAnimationType, state, tableData);
                        }
                        else
                        {
                            var spoonData = GetTableObjectDataForCutlery(CutleryTypes.Spoon);
                            newContent = new TableContent(eatingAnimationType, state, spoonData, new[] {tableData});
                        }
                        break;
                    case EatingAnimationTypes.Desert:
                        // The plate always ends up in the SecondDish slot. That slot is passed
                        // through directly, and the None case resolves to SecondDish for
                        // DesertPlate inside GetTableObjectDataForCutlery.
                        var desertData = GetTableObjectDataForCutlery(CutleryTypes.DesertPlate,
                            tablePlacementType == TablePlacementTypes.SecondDish ? tablePlacementType : TablePlacementTypes.None);
                        newContent = new TableContent(eatingAnimationType, state, tableData, new[] {desertData});
                        break;
                    default:
                        newContent = new TableContent(eatingAnimationType, state, tableData);
                        break;
                }
                    
                contents.Add(newContent);
            }
            
            TableContents = contents.ToArray();
        }
        
        /// <summary>
        /// Mirrors the food build, with three differences. It uses each recipe's dirty-dish prefab.
        /// Cutlery becomes a static object with no interactive one. Each group is marked Created
        /// straight away.
        /// </summary>
        private void SetDirtyDishesTableContents()
        {
            if (KitchenRecipes == null || !KitchenRecipes.Any())
            {
                TableContents = null;
                return;
            }
            
            var contents = new List<TableContent>();
            foreach (var kr in KitchenRecipes)
            {
                var recipe = kr.Recipe;
                var tablePlacementType = kr.CanBeEaten ? recipe.TablePlacementType : TablePlacementTypes.SecondDish;
                var guestPlacement = GuestPlacements.FirstOrDefault(p => p.PlacementType == tablePlacementType);

                if (recipe.RecipePrfb == null || guestPlacement == null)
                {
                    Debug.LogErrorFormat("There is no prefab for recipe {0} or guest placement isn't set {1}", recipe.Id, guestPlacement);
                    continue;
                }

                var garsonFoodPoint = GetPointForTableData(guestPlacement.Position, Quaternion.Euler(guestPlacement.Rotation),
                    _realGuestPoint.Position, _realGuestPoint.Rotation);
                
                // Desert recipes fall to the default case here, so they get only their dirty dish
                // and no plate.
                var tableData = new TableObjectData(recipe.DirtyDish, garsonFoodPoint.Position, garsonFoodPoint.Rotation);
                    
                var eatingAnimationType = recipe.EatingAnimationType;
                var state = this.CreateProperty<TableContentStates>(UpdateTypes.LateUpdated);
                
                TableContent newContent;
                switch (eatingAnimationType)
                {
                    case EatingAnimationTypes.Fork:
                        if (tablePlacementType == TablePlacementTypes.SecondDish)
                        {
                            newContent = new TableContent(eatingAnimationType, state, tableData);
                        }
                        else
                        {
                            var forkData = GetTableObjectDataForCutlery(CutleryTypes.Fork);
                            // With no interactive object, a dirty fork setup offers nothing for
                            // TakeFromTable to move.
                            newContent = new TableContent(eatingAnimationType, state, null, new[] {forkData, tableData});
                        }
                        break;
                    case EatingAnimationTypes.Spoon:
                        if (tablePlacementType == TablePlacementTypes.SecondDish)
                        {
                            newContent = new TableContent(eatingAnimationType, state, tableData);
                        }
                        else
                        {
                            var spoonData = GetTableObjectDataForCutlery(CutleryTypes.Spoon);
                            newContent = new TableContent(eatingAnimationType, state, null, new[] {spoonData, tableData});
                        }
                        break;
                    default:
                        newContent = new TableContent(eatingAnimationType, state, tableData);
                        break;
                }
                newContent.State.Value = TableContentStates.Created;
                contents.Add(newContent);
            }
            
            TableContents = contents.ToArray();
        }
        
        /// <summary>
        /// Places the cutlery at the offset of the first guest placement in the chosen slot, so it
        /// shares a point with the dish in that slot. A None slot resolves to SecondDish for a
        /// dessert plate and to MainDish for everything else.
        /// </summary>
        private TableObjectData GetTableObjectDataForCutlery(CutleryTypes cutleryType, TablePlacementTypes tablePlacementType = TablePlacementTypes.None)
        {
            if(tablePlacementType == TablePlacementTypes.None)
                tablePlacementType = cutleryType == CutleryTypes.DesertPlate ? TablePlacementTypes.SecondDish : TablePlacementTypes.MainDish;
            
            var guestPlacement = GuestPlacements.FirstOrDefault(p => p.PlacementType == tablePlacementType);
            var cutleryPrefab = _configCutlery.Cutlery(cutleryType);
            var garsonCutleryPoint = GetPointForTableData(guestPlacement.Position, Quaternion.Euler(guestPlacement.Rotation),
                _realGuestPoint.Position, _realGuestPoint.Rotation);
            
            return new TableObjectData(cutleryPrefab, garsonCutleryPoint.Position, garsonCutleryPoint.Rotation);
        }
        
        /// <summary>
        /// Rotates the offset's horizontal x and z by the negative of the guest's yaw and keeps the
        /// height unchanged. The result is added to the guest's position, and the rotation is the
        /// guest's rotation composed with the local one. With a yaw of 0, an offset of (0.2, 0.8,
        /// 0.5) from a guest at (3, 0, 4) gives (3.2, 0.8, 4.5).
        /// </summary>
        private WayPoint GetPointForTableData(Vector3 localPosition, Quaternion localRotation, Vector3 guestPosition, Quaternion guestRotation)
        {
            var rotatedLocalPosition = new Vector2(localPosition.x, localPosition.z);
            rotatedLocalPosition = rotatedLocalPosition.RotateVector2(-guestRotation.eulerAngles.y);
            localPosition = new Vector3(rotatedLocalPosition.x, localPosition.y, rotatedLocalPosition.y); 
            
            Vector3 position = guestPosition + localPosition;
            Quaternion rotation = guestRotation * localRotation;
            return new WayPoint(position, rotation);
        }
        
        /// <summary>
        /// Does nothing unless the table is Dirty.
        /// </summary>
        private void CheckDirty()
        {
            if(State.Value != TableStates.Dirty) return;

            // On the frame the state changes to Dirty, the current time is recorded.
            if (State.IsChanged) _timeChangedToDirty = _timeProvider.Now;
            
            // With a pause of 5 seconds and the table turning Dirty at t = 10, the bubble appears
            // on the first Update after t = 15. It is then set to true again on every later frame
            // until Clean clears it.
            if (_timeProvider.Now.Subtract(_timeChangedToDirty).TotalSeconds > _configTables.PauseBeforeBubble)
                HasDirtyBubble.Value = true;
        }
        
        /// <summary>
        /// The effect is spawned for every clean, but Manual cleans stop there. For other cleans,
        /// the config picks the reward. Magic ingredient rewards use that ingredient's icon. Coin
        /// rewards, and any other kind, leave the sprite null, so the label keeps the prefab's
        /// icon. A label with the amount is spawned in every case.
        /// </summary>
        private void ProceedFxAndRewards(TableCleanTypes cleanType)
        {
            _cleanFxSpawner.SpawnCleanFx(cleanType, CleanFxPos);
            
            if(cleanType == TableCleanTypes.Manual) return;

            Sprite sprite = null;
            var reward = _configTables.GetCleanReward();
            var amount = reward.RewardAmount;
            switch (reward.RewardType)
            {
                case TableCleanRewardTypes.MagicIngredient:
                    var id = _configTables.GetRewardMagicIngredientId();
                    var ingredient = _configIngredients.GetIngredientById(id);
                    sprite = ingredient.Icon;
                    
                    _magicIngredientsProgress.AddIngredients(id, amount);
                    _dayStatisticsHandler.AddMagicIngredients(id, amount);
                    // Stopping before playing restarts the sound if a previous reward's sound is
                    // still running.
                    _ingredientRewardSound.Stop();
                    _ingredientRewardSound.Play();
                    break;
                
                case TableCleanRewardTypes.Coins:
                    _money.Add(amount);
                    _dayStatisticsHandler.AddMoney(amount);
                    _moneyRewardSound.Stop();
                    _moneyRewardSound.Play();
                    break;
            }
            _rewardSpawner.Spawn(CleanFxPos, amount, sprite);
        }
    }
}
