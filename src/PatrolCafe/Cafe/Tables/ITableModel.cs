/*
 * Table model contract. Table state and the dirty bubble are ChangableProperty values. The model
 * also holds girl occupation and service flags, cleaning progress, the way points girls and guests
 * use, and the food, dishes and guest assigned to the table. Food is handled by InitFood, which
 * takes a recipes provider and guest placements, and by SpawnFoodOnTable, RemoveFoodFromTable, and
 * TakeFromTable and ReturnToTable, which are keyed by eating animation type. Clean takes a
 * cleaning type.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Orders;
using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public interface ITableModel : IModel
    {
        ChangableProperty<TableStates> State { get; }
        ChangableProperty<bool> HasDirtyBubble { get; }

        bool IsOccupiedByGirl { get; }
        bool IsServedByGirl { get; }
        float CleanProgress { get; }
        
        WayPoint GirlsTablePoint { get; set; }
        WayPoint GuestTargetPoint { get; set; }
        Vector3 CleanFxPos { get; set; }
        Vector3 BubblePosition { get; set; }
        WayPoint[] WayPoints { get; set; }

        TableContent[] TableContents { get; }
        List<GameObject> DirtyDishes { get; }
        IGuest Guest { get; }
        
        string Name { get; set; }

        void SpawnFoodOnTable();
        void TakeFromTable(EatingAnimationTypes type, Transform place);
        void ReturnToTable(EatingAnimationTypes type);
        void ReturnToTableAll();
        void RemoveFoodFromTable();
        
        void OccupyByGirl(bool isOccupied);
        void MarkServedByGirl(bool isServed);
        void Clean(TableCleanTypes cleanType);
        void Click();
        void AssignGuest(IGuest guest);

        void InitFood(IOrderRecipesProvider orderRecipesProvider, GuestPlacement[] guestPlacements);
    }
}
