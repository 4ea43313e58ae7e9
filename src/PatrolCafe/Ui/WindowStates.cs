/*
 * Six window lifecycle steps, from starting to open through to closed.
 */
namespace PatrolCafe.Ui {
  public enum WindowStates {
    StartingToOpen,
    Opening,
    Opened,
		StartingToClose,
	  Closing,
    Closed
  }
}
