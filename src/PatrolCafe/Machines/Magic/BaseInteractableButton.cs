/*
 * Abstract component contract for reading and toggling whether a button accepts input, whatever
 * the concrete button is.
 */
using UnityEngine;

namespace PatrolCafe.Machines.Magic
{
    public abstract class BaseInteractableButton : MonoBehaviour
    {
        public abstract bool IsInteractable { get; }
        public abstract void SetInteractable(bool isInteractable);
    }
}
