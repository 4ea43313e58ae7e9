/*
 * Exposes the current window views as one array, ordered front to back.
 */
namespace PatrolCafe.Ui {
  public interface IWindowViewsProvider {
    IWindowView[] WindowsFromFrontToBack { get; }
  }
}
