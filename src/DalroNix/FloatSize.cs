/*
 * Names two floating-point widths, double and single precision.
 */
namespace DalroNix {
  public enum FloatSize {
    Double,
    Single
  }
}
