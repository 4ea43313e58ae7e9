/*
 * Declares the scene-side guest view. It offers position and bubble-click flags for the controller
 * to poll, movement to a chair or back to the start along way points, bubble show and hide,
 * shadows, and sit-down and eating animations. The eating animation checks take animator state
 * names or triggers as strings. GetHandForRecipe returns a hand transform for an eating animation
 * type.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public interface IGuestView : IView
    {
        Vector3 Position { get; }
        Vector3 CameraPosition { set; }
        Vector3 FocusPosition { get; }
        bool IsMovingFinished { get; }
        bool IsBubbleClicked { get; }

        Transform GetHandForRecipe(EatingAnimationTypes recipeType);
        Transform GuestTransform { get; }
        GuestPlacement[] GuestPlacements { get; }

        void Init(ConfigGuests config);
        void MoveToChair(WayPoint[] Waypoints);
        void MoveToStart(WayPoint[] Waypoints);
        void ShowBubble(Sprite sprite);
        void HideBubble();
        void Destroy();
        void SwitchShadows(bool isOn);
        void PlayAnimationSitDown(bool state);
        void PlayAnimationEating(bool state);
        bool IsStandUpComplete();
        bool IsSatDownComplete();
        bool IsAnimationStateName(string name);
        bool IsEatingAnimationFinished(string animationStateName);
        bool IsEatingAnimationStarted(string animationStateName);
        void SetEatingAnimationTrigger(string animationStateTrigger);
    }
}
