/*
 * Passes false to CatchIngredient for any colliding ingredient view, unlike the claw catcher's
 * true. Colliders without a FreezerIngredientView are ignored.
 */
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
    public class FreezerIngredientOutBorder: MonoBehaviour
    {
        private void OnCollisionEnter(Collision collision)
        {
            var ingredient = collision.gameObject.GetComponent<FreezerIngredientView>();

            if (!ingredient)
            {
                return;
            }

            ingredient.CatchIngredient(false);
        }
    }
}
