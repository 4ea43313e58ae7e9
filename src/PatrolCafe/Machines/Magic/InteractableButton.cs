/*
 * Implements the interactable contract over a Unity UI Button, reading state through
 * Selectable.IsInteractable, which also respects parent CanvasGroups.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Machines.Magic
{
    public class InteractableButton : BaseInteractableButton
    {
        [SerializeField]
        private Button _button;

        public override bool IsInteractable => _button.IsInteractable();

        public override void SetInteractable(bool isInteractable)
        {
            _button.interactable = isInteractable;
        }
    }
}
