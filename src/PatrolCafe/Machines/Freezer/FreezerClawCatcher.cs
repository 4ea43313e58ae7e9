/*
 * Marks any ingredient view that collides with this object as caught by passing true to
 * CatchIngredient. Colliders without a FreezerIngredientView are ignored.
 */
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
    public class FreezerClawCatcher : MonoBehaviour
    {
        private void OnCollisionEnter(Collision collision)
        {
            var ingredient = collision.gameObject.GetComponent<FreezerIngredientView>();

            if (!ingredient)
            {
                return;
            }

            ingredient.CatchIngredient(true);
        }
    }
}
