/*
 * Choices for the debug window's root: none, order recipes or cooking.
 */
namespace PatrolCafe.Ui.DebugWindow {
  public enum RootTypes {
    None,
    OrderRecipes,
    Cooking
  }
}
