/*
 * Obsolete controller that adds per-phase lists of property checkers to OldBaseController.
 * Checkers are registered under an update phase, and each phase hook runs the base hook and then
 * calls Check on every checker in that phase's list. During Update the Updating checkers therefore
 * run before the view and the Updated checkers after it. Checkers only read change flags; clearing
 * them is left to whoever owns the properties.
 */
using System;
using System.Collections.Generic;
using DRARITEC.MVC.Properties;
using UnityEngine;

namespace DRARITEC.MVC {
    [Obsolete]
    public abstract class OldBaseControllerWithPropertyCheckers<TModel, TView> : OldBaseController<TModel, TView>
            where TModel : class, IModel
            where TView : IView {
        /// <summary>
        /// Four slots indexed by the integer value of UpdateTypes, each list created lazily on its
        /// first add.
        /// </summary>
        private readonly List<IPropertyChecker>[] _propertyCheckers;

        protected OldBaseControllerWithPropertyCheckers(TView view) : base(view) {
            _propertyCheckers = new List<IPropertyChecker>[4];
        }

        protected PropertyChecker<T> CreatePropertyChecker<T>(ChangableProperty<T> changableProperty, Action<T> onChanged,
                UpdateTypes updateType) {
            var propertyChecker = new PropertyChecker<T>(changableProperty, onChanged);

            AddPropertyChecker(propertyChecker, updateType);

            return propertyChecker;
        }

        /// <summary>
        /// A checker already in the same phase is refused with an error log, but the same checker
        /// may sit in several phases and then runs once in each.
        /// </summary>
        protected void AddPropertyChecker(IPropertyChecker propertyChecker, UpdateTypes updateType) {
            var list = GetPropertyCheckersList(updateType);

            if (list.Contains(propertyChecker)) {
                Debug.LogError("Can't add propertyChecker to list. List already conteins the propertyChecker.");
                return;
            }

            list.Add(propertyChecker);
        }

        /// <summary>
        /// Removes the checker from every phase it was added to; a checker that was never added
        /// changes nothing.
        /// </summary>
        protected void RemovePropertyChecker(IPropertyChecker propertyChecker) {
            for (var i = 0; i < _propertyCheckers.Length; i++) {
                var list = _propertyCheckers[i];

                if (list == null) {
                    continue;
                }

                list.Remove(propertyChecker);
            }
        }

        #region Implementation of IController

        protected override void Updating() {
            base.Updating();

            CheckProperties(UpdateTypes.Updating);
        }

        protected override void Updated() {
            base.Updated();

            CheckProperties(UpdateTypes.Updated);
        }

        protected override void LateUpdating() {
            base.LateUpdating();

            CheckProperties(UpdateTypes.LateUpdating);
        }

        protected override void LateUpdated() {
            base.LateUpdated();

            CheckProperties(UpdateTypes.LateUpdated);
        }

        #endregion

        #region Methods

        private void CheckProperties(UpdateTypes updateType) {
            var list = _propertyCheckers[(int)updateType];

            if (list == null || list.Count == 0) {
                return;
            }

            // Callbacks must not add or remove checkers of this same phase, because changing a
            // List during foreach throws InvalidOperationException.
            foreach (var propertyChecker in list) {
                propertyChecker.Check();
            }
        }

        private List<IPropertyChecker> GetPropertyCheckersList(UpdateTypes updateType) {
            var result = _propertyCheckers[(int)updateType];

            if (result != null) {
                return result;
            }

            result = new List<IPropertyChecker>();

            _propertyCheckers[(int)updateType] = result;

            return result;
        }

        #endregion
    }
}
