/*
 * Obsolete model that binds itself to its controller on construction and wraps the controller's
 * Update and LateUpdate between its own before and after hooks. SetModel runs inside this
 * constructor, before any subclass constructor body has run.
 */
using System;

namespace DRARITEC.MVC {
    [Obsolete]
    public class OldBaseModel : IModel {
        private readonly IOldController _controller;

        public OldBaseModel(IOldController controller) {
            _controller = controller;
            _controller.SetModel(this);
        }

        #region Implementation of IModel

        public virtual void Update() {
            Updating();

            _controller.Update();

            Updated();
        }

        public void LateUpdate() {
            LateUpdating();

            _controller.LateUpdate();

            LateUpdated();
        }

        #endregion

        protected virtual void Updating() {}

        protected virtual void Updated() {}

        protected virtual void LateUpdating() {}

        protected virtual void LateUpdated() {}
    }
}
