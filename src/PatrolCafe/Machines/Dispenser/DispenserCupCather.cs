/*
 * Marks a dispenser ingredient that lands in the cup as down, with the last of the three flags
 * false; the pipe cleaner passes true instead.
 */
using PatrolCafe.Machines.Dispenser;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserCupCather : MonoBehaviour
    {
        private void OnCollisionEnter(Collision collision)
        {
            var ingredientView = collision.gameObject.GetComponent<DispenserIngredientView>();
            if (!ingredientView)
            {
                return;
            }
            ingredientView.SetIsDown(true, true, false);
        }
    }
}
