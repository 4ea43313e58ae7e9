/*
 * Marks any dispenser ingredient that hits this object as down, passing true for all three flags;
 * the cup catcher passes false as the last one.
 */
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserCheckerPipeCleaner : MonoBehaviour
    {
        private void OnCollisionEnter(Collision collision)
        {
            var ingredientView = collision.gameObject.GetComponent<DispenserIngredientView>();
            if (!ingredientView)
            {
                return;
            }
            ingredientView.SetIsDown(true, true, true);
        }
    }
}
