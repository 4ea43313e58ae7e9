using UnityEngine;

namespace DRARITEC.MVC
{
    /// <summary>
    /// Ну а это уже всё модуль экрана.
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// Unlike Update, a method named DoUpdate is never invoked by Unity automatically.
        /// </summary>
        void DoUpdate();
        void DoLateUpdate();
    }
}
