/*
 * Order progress states; NotReady is 0, the default of an unset field.
 */
namespace PatrolCafe.Orders
{
    public enum OrderProgressState : int
    {
        NotReady,
        Cooking,
        Ready,
        GivenToGuest
    }
}
