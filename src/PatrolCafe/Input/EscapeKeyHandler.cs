/*
 * Routes the Escape key, which Unity also reports for the Android back button, to a chain of
 * handlers sorted by their Type, and stops at the first handler that consumes it.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Input
{
    public class EscapeKeyHandler : IModel
    {
        private const KeyCode EscapeKey = KeyCode.Escape;

        private readonly IBackAndroidHandler[] _backAndroidHandlers;

        public EscapeKeyHandler(List<IBackAndroidHandler> backAndroidHandlers)
        {
            // Sorting happens once, into a copied array, so handlers added to the list later are
            // never asked; lower Type values get the first chance.
            _backAndroidHandlers = backAndroidHandlers.OrderBy(bah => bah.Type).ToArray();
        }

        public void Update()
        {
            if (!UnityEngine.Input.GetKeyUp(EscapeKey))
                return;

            foreach (IBackAndroidHandler backAndroidHandler in _backAndroidHandlers)
            {
                // A true result means the press was consumed, so the remaining handlers are
                // skipped.
                if (backAndroidHandler.HandleBackAndroid())
                    return;
            }
        }

        public void LateUpdate() { }
    }
}
