/*
 * Contract for a window view: open and closed flags, open and close calls, blocking of close
 * buttons, destruction and reparenting.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Ui {
  public interface IWindowView : IView {
    bool IsOpened { get; }
    bool IsClosed { get; }
    bool IsCloseButtonClicked { get; }

    void Open();
    void Close();
    void BlockCloseButtons();
    void Destroy();
    void SetParent(Transform parentTransform);
  }
}
