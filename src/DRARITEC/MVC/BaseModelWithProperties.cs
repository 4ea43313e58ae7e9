/*
 * Abstract model that owns a PropertyContainer and lets subclasses register change-tracked
 * properties under an update phase. Update clears the Updating and then the Updated flags back to
 * back, and LateUpdate does the same for the late phases.
 */
using DRARITEC.MVC.Properties;

namespace DRARITEC.MVC {
    public abstract class BaseModelWithProperties : IModel {
        private readonly PropertyContainer _propertyContainer;

        protected BaseModelWithProperties() {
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

        /// <summary>
        /// In BaseMultipleController the paired view's DoUpdate runs just before this, so the view
        /// still sees changes made since the last Update before they are cleared here.
        /// </summary>
        public virtual void Update() {
            _propertyContainer.Updating();
            _propertyContainer.Updated();
        }

        public virtual void LateUpdate() {
            _propertyContainer.LateUpdating();
            _propertyContainer.LateUpdated();
        }
    }
}
