/*
 * Binds a property to a callback. Check invokes the callback with the current value while the flag
 * is set and never clears it, so the callback repeats on every Check until the property is reset
 * elsewhere.
 */
using System;

namespace DRARITEC.MVC.Properties {
    public class PropertyChecker<T> : IPropertyChecker {
        private readonly ChangableProperty<T> _changableProperty;
        private readonly Action<T> _onChanged;

        public PropertyChecker(ChangableProperty<T> changableProperty, Action<T> onChanged) {
            _changableProperty = changableProperty;
            _onChanged = onChanged;
        }

        #region Implementation of IPropertyChecker

        public void Check() {
            if (_changableProperty.IsChanged) {
                _onChanged(_changableProperty.Value);
            }
        }

        #endregion
    }
}
