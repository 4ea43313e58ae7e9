// The animator controller assets of the cafe's waitresses and guests (Unity content the host has no file for), played as
// Unity's state machine would: after the scripts' Update each frame, a trigger the code set moves the animator to the state
// of that name; a one-shot state that ran out its length (a second) goes back to its loop;
// a guest's Sitting bool leads through Sit_down into sitting and, when cleared, through Stand_up back to walking.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    public static class AnimatorControllers
    {
        private static readonly string[] GirlTriggers = Enum.GetNames(typeof(GirlAnimationStates)).Where(n => n != nameof(GirlAnimationStates.None)).ToArray();
        private static readonly HashSet<string> GirlLoops = new HashSet<string>
        {
            "Walk", GirlAnimator.Idle1, "OrderWalk", "OrderIdle", "TrayWalkBar", "TrayWalkTable", "TrayWalkTableIn", "TrayWalkTableOut"
        };

        private static readonly EatingAnimationTypes[] Eatings = Enum.GetValues(typeof(EatingAnimationTypes)).Cast<EatingAnimationTypes>()
            .Where(e => e != EatingAnimationTypes.None).ToArray();

        private static readonly ConditionalWeakTable<Animator, List<string>> PendingTriggers = new ConditionalWeakTable<Animator, List<string>>();
        private static bool _installed;

        public static void Install()
        {
            if (_installed) return;
            _installed = true;
            EngineLoop.Updated += Step;
        }

        private static void Step()
        {
            foreach (var girl in Object.FindObjectsOfType<GirlAnimator>()) StepWaitress(girl.GetComponent<Animator>());
            foreach (var guest in Object.FindObjectsOfType<GuestAnimator>()) StepGuest(guest.GetComponent<Animator>());
        }

        private static void StepWaitress(Animator animator)
        {
            if (animator == null) return;
            var pending = PendingTriggers.GetOrCreateValue(animator);
            pending.RemoveAll(t => !animator.GetBool(t));
            pending.AddRange(GirlTriggers.Where(t => animator.GetBool(t) && !pending.Contains(t)));

            // A trigger takes its transition at once, in the order they were set (one per frame); Idle plays one of its two
            // clips. A one-shot state that ran out goes back to walking.
            var trigger = pending.FirstOrDefault();
            if (trigger != null)
            {
                pending.RemoveAt(0);
                animator.ResetTrigger(trigger);
                animator.Play(trigger == nameof(GirlAnimationStates.Idle) ? GirlAnimator.Idle1 : trigger);
                return;
            }
            var info = animator.GetCurrentAnimatorStateInfo(0);
            var oneShot = GirlTriggers.Any(info.IsName) && !GirlLoops.Any(info.IsName);
            if (oneShot && info.normalizedTime >= 1f) animator.Play("Walk");
        }

        private static void StepGuest(Animator animator)
        {
            if (animator == null) return;
            var info = animator.GetCurrentAnimatorStateInfo(0);
            var sitting = animator.GetBool(GuestAnimator.Sitting);
            var eating = Eatings.Select(e => e.ToEatingAnimationStateName()).FirstOrDefault(info.IsName);

            if (info.IsName(GuestAnimator.SitDownState)) { if (info.normalizedTime >= 1f) animator.Play(GuestAnimator.Sitting); return; }
            if (info.IsName(GuestAnimator.StandUpState)) { if (info.normalizedTime >= 1f) animator.Play("Walk"); return; }
            if (eating != null && info.normalizedTime < 1f) return;

            var walking = !info.IsName(GuestAnimator.Sitting) && eating == null;
            if (sitting && walking) { animator.Play(GuestAnimator.SitDownState); return; }
            if (!sitting && !walking) { animator.Play(GuestAnimator.StandUpState); return; }
            if (!sitting) return;

            // Seated: an eating trigger plays its clip; a clip that ran out goes back to sitting.
            var clip = Eatings.FirstOrDefault(e => animator.GetBool(e.ToEatingAnimationTrigger()));
            if (clip != EatingAnimationTypes.None)
            {
                animator.ResetTrigger(clip.ToEatingAnimationTrigger());
                animator.Play(clip.ToEatingAnimationStateName());
            }
            else if (eating != null) animator.Play(GuestAnimator.Sitting);
        }
    }
}
