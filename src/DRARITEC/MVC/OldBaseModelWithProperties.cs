/*
 * Obsolete model that adds a PropertyContainer to OldBaseModel and clears each phase's change
 * flags in the matching hook. Because the hooks run around the controller call, Updating
 * properties are cleared before the controller updates and Updated properties after it, so only
 * the latter still show changes made before the frame's Update began.
 */
using System;
using DRARITEC.MVC.Properties;

namespace DRARITEC.MVC {
    [Obsolete]
    public class OldBaseModelWithProperties : OldBaseModel {
        private readonly PropertyContainer _propertyContainer;

        public OldBaseModelWithProperties(IOldController controller) : base(controller) {
            // Assigned only after the base constructor has already called the controller's
            // SetModel, so the container is still null during that call.
            _propertyContainer = new PropertyContainer();
        }

        protected ChangableProperty<T> CreateProperty<T>(T value, UpdateTypes updateType) {
            return _propertyContainer.CreateProperty(value, updateType);
        }

        protected ChangableProperty<T> CreateProperty<T>(UpdateTypes updateType) {
            return _propertyContainer.CreateProperty<T>(updateType);
        }

        protected void AddProperty(IChangableProperty changableProperty, UpdateTypes updateType) {
            _propertyContainer.AddProperty(changableProperty, updateType);
        }

        protected void RemoveProperty(IChangableProperty changableProperty) {
            _propertyContainer.RemoveProperty(changableProperty);
        }

        protected override void Updating() {
            base.Updating();
            _propertyContainer.Updating();
        }

        protected override void Updated() {
            base.Updated();
            _propertyContainer.Updated();
        }

        protected override void LateUpdating() {
            base.LateUpdating();
            _propertyContainer.LateUpdating();
        }

        protected override void LateUpdated() {
            base.LateUpdated();
            _propertyContainer.LateUpdated();
        }
    }
}
