/*
 * View component that keeps its own PropertyContainer and clears change flags on DoUpdate and
 * DoLateUpdate. Because a view only gets these two calls, every phase passed in is folded onto
 * Updating or LateUpdating before the property is registered.
 */
using System;
using DRARITEC.MVC.Properties;

namespace DRARITEC.MVC {
    public class BaseViewMonoBehaviourWithProperties : BaseViewMonoBehaviour {
        private readonly PropertyContainer _propertyContainer = new PropertyContainer();

        #region Overrides of BaseViewMonoBehaviour

        public override void DoUpdate() {
            base.DoUpdate();

            // A subclass override that calls base.DoUpdate first will find the flags already
            // cleared by this line.
            _propertyContainer.Updating();
        }

        public override void DoLateUpdate() {
            base.DoLateUpdate();

            _propertyContainer.LateUpdating();
        }

        #endregion

        public ChangableProperty<T> CreateProperty<T>(UpdateTypes updateType) {
            return _propertyContainer.CreateProperty<T>(GetUpdateTypeForView(updateType));
        }

        public ChangableProperty<T> CreateProperty<T>(T value, UpdateTypes updateType) {
            return _propertyContainer.CreateProperty(value, GetUpdateTypeForView(updateType));
        }

        public void RemoveProperty(IChangableProperty changableProperty) {
            _propertyContainer.RemoveProperty(changableProperty);
        }

        public void AddProperty(IChangableProperty changableProperty, UpdateTypes updateType) {
            _propertyContainer.AddProperty(changableProperty, GetUpdateTypeForView(updateType));
        }

        /// <summary>
        /// Maps Updated onto Updating and LateUpdated onto LateUpdating, since only those two slots
        /// are ever reset here; CreateProperty&lt;int&gt;(UpdateTypes.LateUpdated), for example,
        /// lands in the LateUpdating slot. Any other value throws ArgumentOutOfRangeException.
        /// </summary>
        private UpdateTypes GetUpdateTypeForView(UpdateTypes updateType) {
            switch (updateType) {
                case UpdateTypes.Updating:
                case UpdateTypes.Updated:
                    return UpdateTypes.Updating;
                case UpdateTypes.LateUpdating:
                case UpdateTypes.LateUpdated:
                    return UpdateTypes.LateUpdating;
                default:
                    throw new ArgumentOutOfRangeException("updateType", updateType, null);
            }
        }
    }
}
