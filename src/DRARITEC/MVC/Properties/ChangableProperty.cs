/*
 * Holds a value plus a change flag that is set when the value really changes and is cleared only
 * by Reset. Assigning 5 over 5 leaves the flag alone under the default EqualityComparer, while
 * SetValueChanged(5) sets it regardless.
 */
using System.Collections.Generic;

namespace DRARITEC.MVC.Properties {
    public class ChangableProperty<T> : IChangableProperty {
        private T _value;

        public ChangableProperty() {}

        public ChangableProperty(T value) {
            _value = value;
        }

        public T Value {
            get { return _value; }
            set {
                if (EqualityComparer<T>.Default.Equals(_value, value)) {
                    return;
                }

                _value = value;
                IsChanged = true;
            }
        }

        public bool IsChanged { get; private set; }

        public void Reset() {
            IsChanged = false;
        }

        public void SetValueChanged(T value) {
            _value = value;
            IsChanged = true;
        }
    }
}
