/*
 * Owns the drop pipes, the checker pipe and the parent transform for spawned ingredient views. It
 * forwards updates and resets to every drop pipe and picks a random pipe that is not busy for each
 * drop. It also gives pipe positions to the ingredients model, which starts a pipe's delay through
 * SetNewPicture.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Generic.Extensions;
using DRARITEC.MVC;
using PatrolCafe.Cafe;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserIngredientRoot : BaseViewMonoBehaviour, IDispenserIngredientRoot
    {
        [SerializeField] private List<DispenserIngredientPipe> _pipes;
        [SerializeField] private DispenserIngredientPipe _checkerPipe;
        [SerializeField] private Transform _root;

        public int PipesCount => _pipes.Count;
        /// <summary>
        /// A pipe is free while it is not delaying an ingredient.
        /// </summary>
        public bool HasFreePipe => _pipes.Any(p => p.IsTwining == false);

        public Transform Root => _root;

        public override void DoUpdate()
        {
            base.DoUpdate();

            _pipes.ForEach(p => p.DoUpdate());
        }

        public void DoReset()
        {
            _pipes.ForEach(p => p.DoReset());
        }

        public int GetRandomNotTwiningIndicator()
        {
            // Passes a weight of 0 for busy pipes and 1 for free ones to the RandomIndex
            // extension.
            return _pipes.RandomIndex(p => p.IsTwining ? 0 : 1);
        }

        public void SetNewPicture(int pipe, IDispenserIngredient ingredient, float twinTime)
        {
            _pipes[pipe].SetCurrentIngredient(ingredient.Id);
            // The picture is set first, then the delay starts; the ingredient becomes active when
            // that pipe's delay runs out.
            _pipes[pipe].SetIngredientTwiner(ingredient, twinTime);
        }

        public void SetNewCheckerPipePicture(IngredientId ingredient)
        {
            _checkerPipe.SetCurrentIngredient(ingredient);
        }

        public Vector3 GetStartPosition(int pipe)
        {
            return _pipes[pipe].Position;
        }

        public Vector3 GetRandomPipeStartPosition()
        {
            // Random.Range with int arguments excludes the maximum, so the index runs from 0 to
            // Count - 1.
            return _pipes[Random.Range(0, _pipes.Count)].Position;
        }

        public Vector3 GetCheckerPipePosition()
        {
            return _checkerPipe.Position;
        }
    }
}
