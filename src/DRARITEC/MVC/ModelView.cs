/*
 * Immutable pairing of one model with one view, set once in the constructor;
 * BaseMultipleController iterates these pairs each frame.
 */
namespace DRARITEC.MVC {
    public class ModelView<TModel, TView>
            where TModel : IModel
            where TView : IView {
        private readonly TModel _model;
        private readonly TView _view;

        public ModelView(TModel model, TView view) {
            _model = model;
            _view = view;
        }

        public TModel Model {
            get { return _model; }
        }

        public TView View {
            get { return _view; }
        }
    }
}
