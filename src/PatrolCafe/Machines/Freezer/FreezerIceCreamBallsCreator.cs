/*
 * Spawns a short-lived scoop for an ingredient. Each request starts its own coroutine, which waits
 * 0.5 s, finds the matching entry in the inspector list and instantiates it at the spawn point, so
 * overlapping requests produce several scoops.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
    public class FreezerIceCreamBallsCreator : BaseViewMonoBehaviour
    {
        private const float DestroyDelay = 1f;
        private const float SpawnDelay = 0.5f;

        [SerializeField] private Transform _spawnPoint;

        [SerializeField] private List<FreezerIceCream> _iceCreams = new List<FreezerIceCream>();

        public void CreateNewIceCream(IngredientId ingredientId)
        {
            StartCoroutine(CreationCoroutine(ingredientId, SpawnDelay));
        }

        private IEnumerator CreationCoroutine(IngredientId ingredientId, float pauseTime)
        {
            yield return new WaitForSeconds(pauseTime);

            // The first entry with the id wins. A missing entry or object logs an error and spawns
            // nothing.
            var iceCreamObject = _iceCreams.FirstOrDefault(p => p.Id == ingredientId)?.IceCreamObject;

            if (iceCreamObject == null)
            {
                Debug.LogErrorFormat("Ice cream for {0} does not set!", ingredientId);
                yield break;
            }

            // Parented to the spawn point so it follows it, and destroyed one second later.
            var go = Instantiate(iceCreamObject, _spawnPoint.position, _spawnPoint.rotation, _spawnPoint);
            Destroy(go, DestroyDelay);
        }
    }
}
