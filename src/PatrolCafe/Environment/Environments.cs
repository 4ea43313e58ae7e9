/*
 * Environment kinds, Cafe or Kitchen; None is 0 and is the default for an unset value.
 */
namespace PatrolCafe.Environment
{
    public enum Environments : int
    {
        None,
        Cafe,
        Kitchen
    }
}
