/*
 * Four parental window states: idle, waiting, failed and completed.
 */
namespace PatrolCafe.Ui {
  public enum ParentalWindowStates {
    Idle,
    Waiting,
    Failed,
    Completed
  }
}
