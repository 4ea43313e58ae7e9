/*
 * Lets a controller register checkers on changeable properties and run them in one of four update
 * phases. Checkers sit in per-phase lists, held in an array indexed by the phase's integer value
 * and created only when the first checker is added for that phase. Each overridden phase hook
 * calls the base hook first, then calls Check on that phase's checkers in the order they were
 * added. A checker can be removed from every phase with one call.
 */
using System;
using System.Collections.Generic;
using DRARITEC.MVC.Properties;
using UnityEngine;

namespace DRARITEC.MVC
{
    public class BaseControllerWithPropertyCheckers<TModel, TView> : BaseController<TModel, TView>
        where TModel : IModel
        where TView : IView
    {
        /// <summary>
        /// One slot per UpdateTypes value; a slot stays null until a checker is added for that
        /// phase.
        /// </summary>
        private readonly List<IPropertyChecker>[] _propertyCheckers;

        protected BaseControllerWithPropertyCheckers(TModel model, TView view) : base(model, view)
        {
            // Four slots, so an UpdateTypes value cast to an index outside 0 to 3 throws
            // IndexOutOfRangeException.
            _propertyCheckers = new List<IPropertyChecker>[4];
        }

        protected PropertyChecker<T> CreatePropertyChecker<T>(ChangableProperty<T> changableProperty,
            Action<T> onChanged, UpdateTypes updateType)
        {
            var result = new PropertyChecker<T>(changableProperty, onChanged);

            AddPropertyChecker(result, updateType);

            return result;
        }

        protected void AddPropertyChecker(IPropertyChecker propertyChecker, UpdateTypes updateType)
        {
            var propertyCheckersList = GetPropertyCheckersList(updateType);

            // The same instance is kept at most once per phase; a repeat is logged and ignored,
            // though it may already be in another phase's list.
            if (propertyCheckersList.Contains(propertyChecker))
            {
                Debug.LogError("Can't add propertyChecker to list. List already conteins the propertyChecker.");
                return;
            }

            propertyCheckersList.Add(propertyChecker);
        }

        protected void RemovePropertyChecker(IPropertyChecker propertyChecker)
        {
            foreach (var propertyCheckerList in _propertyCheckers)
            {
                // Phases that never had a checker added have no list yet.
                if (propertyCheckerList == null)
                    continue;

                propertyCheckerList.Remove(propertyChecker);
            }
        }

        protected override void Updating()
        {
            // The base hook runs before the checkers, so they run against the state it leaves.
            base.Updating();

            CheckProperties(UpdateTypes.Updating);
        }

        protected override void Updated()
        {
            base.Updated();

            CheckProperties(UpdateTypes.Updated);
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();

            CheckProperties(UpdateTypes.LateUpdating);
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();

            CheckProperties(UpdateTypes.LateUpdated);
        }

        private void CheckProperties(UpdateTypes updateType)
        {
            var propertyCheckersList = _propertyCheckers[(int) updateType];

            // An unused phase returns here without creating a list.
            if (propertyCheckersList == null || propertyCheckersList.Count == 0)
                return;

            foreach (var propertyChecker in propertyCheckersList)
            {
                propertyChecker.Check();
            }
        }

        private List<IPropertyChecker> GetPropertyCheckersList(UpdateTypes updateType)
        {
            var result = _propertyCheckers[(int) updateType];
            if (result != null)
                return result;

            result = new List<IPropertyChecker>();
            _propertyCheckers[(int) updateType] = result;

            return result;
        }
    }
}
