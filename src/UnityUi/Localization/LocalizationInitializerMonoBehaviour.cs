/*
 * Runs the language selection once, in Awake, when this component's object loads.
 */
using UnityEngine;

namespace UnityUi.Localization
{
    public class LocalizationInitializerMonoBehaviour : MonoBehaviour
    {
        private void Awake()
        {
            new LocalizationInitializer().Init();
        }
    }
}
