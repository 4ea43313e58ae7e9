/*
 * Declares what the scene-side view of a girl offers its controller. It reports position, movement
 * and animation progress through read-only flags, and accepts commands to move along way points,
 * trigger or reset animation states, rotate, pause, toggle tools and show bubbles. The controller
 * polls flags such as IsMoveComplete and IsStateFinished, because this interface defines no
 * callbacks or events.
 */
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public interface IGirlView : IView, ISkinView
    {
        ChangableProperty<int> CurrentStep { get; }
        Vector3 Position { get; }
        bool IsMoveComplete { get; }
        bool IsFinalActionStarted { get; }
        bool IsFinalActionGoes { get; }
        bool IsFinalRotationCompleted { get; }
        bool IsRoamIdleCall { get; }
        bool IsRoamIdleCallOver { get; }
        bool IsNewLevelClicked { get; }
        bool IsGiftClicked { get; }
        bool IsClicked { get; }

        void SetAnimationTrigger(GirlAnimationStates state);
        void ResetAnimationTrigger(GirlAnimationStates state);
        void MoveTo(WayPoint[] wayPoints);
        void ReachDestination();
        void ReachWayPointStep();
        void SwitchToLastWayPoint();
        void UpdateWayPoints(WayPoint[] wayPoints);
        void UpdateAreaMask(int mask);
        void SetEndAction(GirlWayPointActions action);
        /// <summary>
        /// Init takes the girls config, which supplies the roam idle call period, rotation speed,
        /// per-girl prefabs and tools.
        /// </summary>
        void Init(IConfigGirls configGirls);
        void SetGirl(Girls girl);
        void Rotate180();
        void Pause(bool isPaused);
        void ResetIdle();
        void SetTool(GirlTools tool, bool isOn);

        void ShowNewLevelBubble(bool show);
        void ShowGiftBubble(bool show);
        bool IsAnimationNotTriggered(GirlAnimationStates state);
        bool IsStateFinished(GirlAnimationStates state);
    }
}
