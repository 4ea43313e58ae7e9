namespace DRARITEC.MVC
{
    /// <summary>
    /// Drives one model and view pair. Subclasses hook in before and after each update through the
    /// virtual methods.
    /// </summary>
    public abstract class BaseController<TModel, TView> : IController
        where TModel : IModel where TView : IView
    {

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="model">model</param>
        /// <param name="view">view</param>
        protected BaseController(TModel model, TView view)
        {
            Model = model;
            View = view;
        }

        /// <summary>
        /// Controller's model
        /// </summary>
        public TModel Model { get; private set; }

        /// <summary>
        /// Controller's view
        /// </summary>
        protected TView View { get; private set; }

        /// <summary>
        /// Updates model's and view's logic
        /// </summary>
        public void Update()
        {
            // Order is: before-hook, view, model, after-hook. The view updates before the model,
            // so it sees the model state from the previous update.
            Updating();
            View.DoUpdate();
            Model.Update();
            Updated();
        }

        /// <summary>
        /// Updates model's and view's logic
        /// </summary>
        public void LateUpdate()
        {
            // Same order as Update: before-hook, view, model, after-hook.
            LateUpdating();
            View.DoLateUpdate();
            Model.LateUpdate();
            LateUpdated();
        }

        /// <summary>
        /// Occurs before update calls
        /// </summary>
        protected virtual void Updating() { }

        /// <summary>
        /// Occurs after update calls
        /// </summary>
        protected virtual void Updated() { }

        /// <summary>
        /// Occurs before late update calls
        /// </summary>
        protected virtual void LateUpdating() { }

        /// <summary>
        /// Occurs after late update calls
        /// </summary>
        protected virtual void LateUpdated() { }

    }
}
