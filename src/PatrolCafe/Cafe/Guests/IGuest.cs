/*
 * Declares guest states and the model contract for one guest. GuestStates has no explicit values,
 * so Idle is 0 and each later member is one higher, up to Destroyed at 23. Inserting a state
 * therefore shifts every later number. IGuest exposes a settable State, along with the table,
 * order, transform, placements and eating progress that a controller reads.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Tables;
using UnityEngine;
using PatrolCafe.Orders;

namespace PatrolCafe.Cafe.Guests
{
    public enum GuestStates
    {
        Idle,
        MovingToTable,
        StartSittingDown,
        SittingDown,
        AtTable,
        ReadyToOrder,
        OrderBubbleClicked,
        ShowingOrder,
        ShowingBackToKitchen,
        BackToKitchenBubbleClicked,
        SittingWithNoOrder,
        HidingOrder,
        WaitingForOrder,
        ShowingAwardBubble,
        AwardBubbleClicked,
        ShowingAward,
        HidingAwardBubble,
        StartEating,
        Eating,
        FinishedEating,
        StandUp,
        MovingOut,
        Outside,
        Destroyed
    }
    public interface IGuest : IModel
    {
        GuestStates State { get; set; }

        ITableModel Table { get; }
        IOrder Order { get; }
        Transform GuestTransform { get; set; }
        
        bool IsFinishedEating { get; }
        GuestPlacement[] GuestPlacements { get; set; }
        EatingAnimationTypes CurrentEatingAnimationType { get; }
        bool IsEatingAnimationClipCompleted { get; set; } 


        Vector3 Position { get; set; }
        Vector3 FocusPosition { get; set; }
    }
}
