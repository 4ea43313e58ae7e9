/*
 * Groups change-tracked properties into four update-phase lists and clears the change flags of one
 * list whenever its phase method is called. Owners create or add properties under a phase, then
 * call Updating, Updated, LateUpdating and LateUpdated at the matching points of the frame. A
 * property's IsChanged stays visible from its change until the next call for its phase.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRARITEC.MVC.Properties {
    public class PropertyContainer {
        /// <summary>
        /// Indexed by the integer value of UpdateTypes; each list stays null until something is
        /// added to that phase.
        /// </summary>
        private readonly List<IChangableProperty>[] _properties;

        public PropertyContainer() {
            _properties = new List<IChangableProperty>[4];
        }

        public ChangableProperty<T> CreateProperty<T>(T value, UpdateTypes updateType) {
            var result = new ChangableProperty<T>(value);

            AddProperty(result, updateType);

            return result;
        }

        public ChangableProperty<T> CreateProperty<T>(UpdateTypes updateType) {
            var result = new ChangableProperty<T>();

            AddProperty(result, updateType);

            return result;
        }

        /// <summary>
        /// Null is logged and dropped, and a property already in this phase's list is logged and
        /// not added twice. The same property may still be placed in other phases and is then reset
        /// by each of them.
        /// </summary>
        public void AddProperty(IChangableProperty changableProperty, UpdateTypes updateType) {
            if (changableProperty == null) {
                Debug.LogError("Can't add property to properties list. Property equals null");
                return;
            }

            var list = GetPropertiesListOfType(updateType);

            if (list.Contains(changableProperty)) {
                Debug.LogError("Can't add property to properties list. List already contains the property.");
                return;
            }

            list.Add(changableProperty);
        }

        /// <summary>
        /// Removes the property from all four phases; lists never created are skipped, and a
        /// property that is not present changes nothing.
        /// </summary>
        public void RemoveProperty(IChangableProperty changableProperty) {
            for (var i = 0; i < _properties.Length; i++) {
                var properties = _properties[i];

                if (properties == null) {
                    continue;
                }

                properties.Remove(changableProperty);
            }
        }

        public void Updating() {
            ResetPropertiesOfType(UpdateTypes.Updating);
        }

        public void Updated() {
            ResetPropertiesOfType(UpdateTypes.Updated);
        }

        public void LateUpdating() {
            ResetPropertiesOfType(UpdateTypes.LateUpdating);
        }

        public void LateUpdated() {
            ResetPropertiesOfType(UpdateTypes.LateUpdated);
        }

        private void ResetPropertiesOfType(UpdateTypes updateType) {
            var list = _properties[(int)updateType];

            if (list == null || list.Count == 0) {
                return;
            }

            foreach (var changableProperty in list) {
                if (changableProperty == null) {
                    Debug.LogError("Can't reset property that equals null.");
                    continue;
                }

                changableProperty.Reset();
            }
        }

        private List<IChangableProperty> GetPropertiesListOfType(UpdateTypes updateType) {
            var result = _properties[(int)updateType];

            if (result != null) {
                return result;
            }

            result = new List<IChangableProperty>();

            _properties[(int)updateType] = result;

            return result;
        }
    }
}
