/*
 * Lists six value kinds: object, array, string, number, boolean and null.
 */
namespace DalroNix {
  public enum JObjectKind {
    Object,
    Array,
    String,
    Number,
    Boolean,
    Null
  }
}
