/*
 * Marks any mixer ingredient that collides with this floor as down and tags it with this floor's
 * left flag; other objects are ignored.
 */
using UnityEngine;

namespace PatrolCafe.Machines.Mixer
{
    public class MixerIngredientFloor : MonoBehaviour
    {
        [SerializeField]
        private bool _isLeft;

        private void OnCollisionEnter(Collision collision)
        {
            var ingredient = collision.gameObject.GetComponent<MixerIngredientView>();

            if (!ingredient)
                return;

            ingredient.SetIsDown(true, _isLeft);
        }
    }
}
