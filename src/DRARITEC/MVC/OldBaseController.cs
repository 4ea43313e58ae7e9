/*
 * Obsolete single-view controller that receives its model later through SetModel and runs its view
 * between before and after hooks in each Update and LateUpdate.
 */
using System;
using UnityEngine;

namespace DRARITEC.MVC {
    [Obsolete]
    public abstract class OldBaseController<TModel, TView> : IOldController
            where TModel : class, IModel
            where TView : IView {
        protected OldBaseController(TView view) {
            View = view;
        }

        protected TModel Model { get; private set; }
        protected TView View { get; private set; }

        #region Implementation of IController

        /// <summary>
        /// A second model, or any model not of type TModel, is logged as an error and leaves the
        /// current state unchanged, so only the first compatible model sticks.
        /// </summary>
        public virtual void SetModel(IModel model) {
            if (Model != null) {
                Debug.LogErrorFormat("Can't set model '{0}'. Controller aslready has model '{1}'.", model, Model);
                return;
            }

            var result = model as TModel;

            if (result == null) {
                Debug.LogErrorFormat("Can't set model of type '{0}' as model of type '{1}'.", model.GetType().FullName,
                        typeof(TModel).FullName);
                return;
            }

            Model = result;
        }

        /// <summary>
        /// Does not touch Model; OldBaseModel calls this between its own before and after hooks.
        /// </summary>
        public void Update() {
            Updating();

            View.DoUpdate();

            Updated();
        }

        public void LateUpdate() {
            LateUpdating();

            View.DoLateUpdate();

            LateUpdated();
        }

        #endregion

        protected virtual void Updating() {}

        protected virtual void Updated() {}

        protected virtual void LateUpdating() {}

        protected virtual void LateUpdated() {}
    }
}
