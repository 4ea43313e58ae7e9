/*
 * Registers UI window controllers and models with a Zenject container. BindWindow is for windows
 * whose controller is built from a view alone and whose model is resolved directly.
 * BindInitableWindow is for windows whose controller is built from a model and a view, and whose
 * model is built from a data object. Each public method makes exactly two registrations: one
 * controller factory and one model binding.
 */
using Zenject;
using PatrolCafe.Ui;

namespace PatrolCafe.Installers
{
  public static class ContainerExtensions
  {
    public static void BindWindow<TWindowController, TWindowModel>( this DiContainer diContainer )
      where TWindowController : IWindowController
      where TWindowModel : IWindowModel
    {
      BindWindowControllerByView<TWindowController>(diContainer);
      BindWindowModel<TWindowModel>(diContainer);
    }

    public static void BindInitableWindow<TWindowController, TWindowModel, TWindowData>( this DiContainer diContainer )
      where TWindowController : IWindowController
      where TWindowModel : BaseInitableWindowModel<TWindowData>
      where TWindowData : BaseWindowData
    {
      BindWindowControllerByModelView<TWindowController>(diContainer);
      BindInitableWindowModel<TWindowModel, TWindowData>(diContainer);
    }
    
    private static void BindWindowControllerByView<TWindowController>( this DiContainer diContainer )
      where TWindowController : IWindowController
    {
      // The factory's single runtime argument is the IWindowView, and it returns
      // TWindowController.
      diContainer.BindFactory<IWindowView, TWindowController, WindowControllerFactoryFromView<TWindowController>>();
    }

    private static void BindWindowModel<TWindowModel>( this DiContainer diContainer )
      where TWindowModel : IWindowModel
    {
      // AsTransient gives every request a fresh model, so two open windows of the same type never
      // share state.
      diContainer.Bind<TWindowModel>().AsTransient();
    }

    private static void BindWindowControllerByModelView<TWindowController>( this DiContainer diContainer )
      where TWindowController : IWindowController
    {
      // Here the factory's arguments are the model and then the view, in that order.
      diContainer.BindFactory<IWindowModel, IWindowView, TWindowController, WindowControllerFactoryFromModelView<TWindowController>>();
    }

    private static void BindInitableWindowModel<TWindowModel, TWindowData>( this DiContainer diContainer )
      where TWindowModel : BaseInitableWindowModel<TWindowData>
      where TWindowData : BaseWindowData
    {
      // The factory's declared product is the base model type, and To<TWindowModel>() makes it
      // build the concrete model from the passed TWindowData.
      diContainer.BindFactory<TWindowData,BaseInitableWindowModel<TWindowData>, WindowModelFactoryFromData<TWindowData>>()
        .To<TWindowModel>();
    }
  }

}
