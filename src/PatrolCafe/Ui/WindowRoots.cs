/*
 * Keys passed to IWindowViewRootProvider.GetRoot, each naming one parent root for views.
 */
namespace PatrolCafe.Ui {
  public enum WindowRoots {
    Hud,
    Windows,
    Loader,
    Debug,
    Dialogs,
    TutorialFader,
    SystemFader,
    Settings,
    TechnicalStatistics
  }
}
