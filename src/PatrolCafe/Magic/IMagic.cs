/*
 * Magic contract per girl: MagicRecord names two timed phases, MagicState three states, and IMagic
 * exposes a Cast call, state setup, and the cooldown and action times as normalized values.
 */
using PatrolCafe.Cafe.Girls;
using DRARITEC.MVC;
using System;

namespace PatrolCafe.Magic
{
    public enum MagicRecord
    {
        Action,
        CoolDown
    }

    public enum MagicState
    {
        NotActive,
        Active,
        Cooldown
    }

    public interface IMagic : IModel
    {
        Girls Girl { get; }
        MagicState State { get; }

        void Cast();

        void InitState();

        float GetNormalizedCooldownTime();

        float GetNormalizedActiontime();
    }
}
