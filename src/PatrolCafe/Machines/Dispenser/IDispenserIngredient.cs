/*
 * Model of one dispenser ingredient with physics-facing state: position, velocity, solver
 * multipliers, and a target position and drag wrapped in ChangableProperty. IsActive, IsDown and
 * IsCup are read-only here and change through their Set methods, while IsReadyToDrop and IsPause
 * are set directly.
 */
using PatrolCafe.Cafe;
using PatrolCafe.Config;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public interface IDispenserIngredient : IModel
    {
        bool IsActive { get; }
        bool IsDown { get; }
        bool IsCatcher { get; }
        bool IsCup { get; }
        bool IsVelocityChanged { get; }
        bool IsReadyToDrop { get; set; }
        bool IsPause { get; set; }

        int SolverIterationsMultiplier { get; }
        int SolverVelocityIterationsMultiplier { get; }

        IngredientId Id { get; }
        Vector3 Position { get; set; }
        Vector3 Velocity { get; }
        ChangableProperty<Vector3> TargetPosition { get; }
        ChangableProperty<float> Drag { get; }

        void SetActive(bool active);

        void SetIsDown(bool isDown);

        void SetIsCorrect(bool isCorrect);

        void SetIsCup(bool isCup);

        void SetPhysicSolvers(int solver, int velocitySolver);

        void SetVelocity(float velocity);
    }
}
