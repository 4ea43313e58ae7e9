/*
 * Drag contract with start, move and end calls, each given a screen-space position as a Vector2.
 */
using UnityEngine;

namespace PatrolCafe.Input
{
    public interface IDragable
    {
        void StartDrag(Vector2 screenPosition);
        void Drag(Vector2 screenPosition);
        void EndDrag(Vector2 screenPosition);
    }
}
