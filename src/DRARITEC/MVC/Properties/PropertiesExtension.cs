/*
 * Inline one-off form of PropertyChecker: calls onChanged with the current value whenever the
 * property's flag is set.
 */
using System;

namespace DRARITEC.MVC.Properties {
    public static class PropertiesExtension {
        public static void CheckPropertyIsChanged<T>(this ChangableProperty<T> changableProperty, Action<T> onChanged) {
            if (changableProperty.IsChanged) {
                onChanged(changableProperty.Value);
            }
        }
    }
}
