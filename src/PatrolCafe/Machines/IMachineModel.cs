/*
 * Shared model contract for a kitchen machine: a type, active and click flags, a recipe passed in
 * through SetRecipe, a progress value and the list of cooked ingredients, plus position and scale
 * data. Position and Scale are read-only here and change through SetPosition, SetScale and MoveTo,
 * while InitScales takes the start and centred scales matching the StartScale and CenteredScale
 * getters.
 */
using DRARITEC.MVC;
using PatrolCafe.Kitchen;
using UnityEngine;
using PatrolCafe.Config;
using PatrolCafe.Orders;
using PatrolCafe.Time;
using System.Collections.Generic;
using Assets.Scripts.Ui;

namespace PatrolCafe.Machines
{
    public interface IMachineModel : IModel
    {
        MachineTypes MachineType { get; }
        bool IsActive { get; }
        bool IsClicked { get; }
        bool IsReset { get; }
        void SetIsClicked(bool isClicked);
        bool CanBeClicked { get; set; }
        float Progress { get; }
        List<Ingredient> CookedIngredients { get; }
        StickersWindowModel StickersWindow { get; set; }

        void SetRecipe(IKitchenRecipe recipe);

        void SetActive(bool active);

        ITimeProvider TimeProvider { get; }

        Ingredient TargetIngredient { get; }

        Vector3 Position { get; }
        Vector3 Scale { get; }
        Vector3 StartScale { get; }
        Vector3 CenteredScale { get; }
        float MovingDuration { get; }

        float ActualViewingProgress { get; set; }
        void Reset();
        void SetPosition(Vector3 targetPosition);
        void SetScale(Vector3 targetScale);
        void InitScales(Vector3 startScale, Vector3 centeredScale);
        void MoveTo(Vector3 targetPosition, float duration);
    }
}
