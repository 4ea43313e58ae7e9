/*
 * Standard window view adding nothing to the base window view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public sealed class StandardWindowView : BaseWindowView
    {
    }
}
