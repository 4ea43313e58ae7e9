/*
 * Root object for dispenser ingredients that works with pipes indexed by int, giving a start
 * position per pipe, a random pipe start, and the checker pipe's position and picture.
 */
using PatrolCafe.Cafe;
using PatrolCafe.Config;
using PatrolCafe.Machines.Dispenser;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public interface IDispenserIngredientRoot : IRoot
    {
        int PipesCount { get; }

        void SetNewPicture(int pipe, IDispenserIngredient ingredient, float twinTime);

        void SetNewCheckerPipePicture(IngredientId ingredient);

        int GetRandomNotTwiningIndicator();

        Vector3 GetStartPosition(int pipe);

        Vector3 GetRandomPipeStartPosition();

        Vector3 GetCheckerPipePosition();
    }
}
