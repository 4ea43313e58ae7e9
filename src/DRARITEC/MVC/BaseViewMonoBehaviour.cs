/*
 * Unity component base for views whose DoUpdate and DoLateUpdate do nothing until overridden.
 */
using UnityEngine;

namespace DRARITEC.MVC {
    public abstract class BaseViewMonoBehaviour : MonoBehaviour, IView {
        #region Implementation of IView

        public virtual void DoUpdate() {}

        public virtual void DoLateUpdate() {}
        #endregion
    }
}
