/*
 * Model of one mixer ingredient with physics-facing state: position, view scale, drag values, and
 * target position, velocities and scale wrapped in ChangableProperty. IsActive, IsDown, IsLeft and
 * CanFalling change through their Set methods, IsPositiveDestrEffectActive and
 * IsNegativeDestrEffectActive each have a parameterless setter, and IsScaling is set directly.
 */
using PatrolCafe.Cafe;
using PatrolCafe.Config;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using UnityEngine;

namespace PatrolCafe.Machines.Mixer
{
    public interface IMixerIngredient : IModel
    {
        bool IsActive { get; }
        bool IsDown { get; }
        bool IsLeft { get; }
        bool IsScaling { get; set; }
        bool CanFalling { get; }
        bool IsPositiveDestrEffectActive { get; }
        bool IsNegativeDestrEffectActive { get; }

        IngredientId IngredientId { get; }
        Vector3 Position { get; set; }
        Vector3 ViewScale { get; set; }
        ChangableProperty<Vector3> TargetPosition { get; }
        float Drag { get; set; }
        float DragAngular { get; set; }
        ChangableProperty<Vector3> Velocity { get; }
        ChangableProperty<Vector3> VelocityAngular { get; }
        ChangableProperty<Vector3> Scale { get; }

        void SetActive(bool active);

        void SetIsDown(bool isDown);

        void SetIsLeft(bool isLeft);

        void SetCanFalling(bool isFalling);

        void SetPositiveDestrEffectActive();

        void SetNegativeDestrEffectActive();
    }
}
