/*
 * Marks any ingredient view hitting this collider as down, with IsCorrect and IsCup false, so the
 * model deactivates it without recording a result.
 */
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserIngredientFloor : MonoBehaviour
    {
        private void OnCollisionEnter(Collision collision)
        {
            DispenserIngredientView view = collision.gameObject.GetComponent<DispenserIngredientView>();
            // Colliders without a DispenserIngredientView are ignored.
            if (!view) return;

            view.SetIsDown(true);
        }
    }
}
