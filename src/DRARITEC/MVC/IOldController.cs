/*
 * Obsolete controller contract; unlike IController, it also takes its model through SetModel, and
 * any use raises a compiler warning.
 */
using System;

namespace DRARITEC.MVC
{
    [Obsolete]
    public interface IOldController
    {
        void SetModel(IModel model);
        void Update();
        void LateUpdate();
    }
}
