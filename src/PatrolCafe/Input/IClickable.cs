/*
 * Anything that reacts to a click through a single parameterless Click call.
 */
using UnityEngine;

namespace PatrolCafe.Input
{
    public interface IClickable
    {
        void Click();
    }
}
