/*
 * Drives a fixed set of model–view pairs through Update and LateUpdate, with virtual hooks before
 * and after the whole pass and around each pair. For each pair the view runs before the model, so
 * the view sees property flags the model has not yet cleared in that phase. Subclasses add
 * behaviour by overriding the empty hooks, since the IController methods themselves are not
 * virtual.
 */
using System.Collections.Generic;
using System.Linq;

namespace DRARITEC.MVC {
    public abstract class BaseMultipleController<TModel, TView> : IController
            where TModel : IModel
            where TView : IView {
        private readonly ModelView<TModel, TView>[] _modelsViews;

        protected BaseMultipleController(IEnumerable<ModelView<TModel, TView>> modelsViews) {
            // ToArray takes a snapshot, so pairs added to the source sequence later are never
            // driven; an empty sequence leaves only the controller-wide hooks running.
            _modelsViews = modelsViews.ToArray();
        }

        protected IEnumerable<ModelView<TModel, TView>> ModelsViews {
            get { return _modelsViews; }
        }

        #region Implementation of IController

        public void Update() {
            Updating();

            foreach (var modelView in ModelsViews) {
                var model = modelView.Model;
                var view = modelView.View;

                UpdatingModelView(model, view);

                view.DoUpdate();
                model.Update();

                UpdatedModelView(model, view);
            }

            Updated();
        }

        public void LateUpdate() {
            LateUpdating();

            foreach (var modelView in ModelsViews) {
                var model = modelView.Model;
                var view = modelView.View;

                LateUpdatingModelView(model, view);

                view.DoLateUpdate();
                model.LateUpdate();

                LateUpdatedModelView(model, view);
            }

            LateUpdated();
        }

        #endregion Implementation of IController

        protected virtual void Updating() {}

        protected virtual void Updated() {}

        protected virtual void LateUpdating() {}

        protected virtual void LateUpdated() {}

        protected virtual void UpdatingModelView(TModel model, TView view) {}

        protected virtual void UpdatedModelView(TModel model, TView view) {}

        protected virtual void LateUpdatingModelView(TModel model, TView view) {}

        protected virtual void LateUpdatedModelView(TModel model, TView view) {}
    }
}
