/*
 * Whether a notification fires once or repeats; Single is 0, the default.
 */
namespace PatrolCafe.Notifications
{
    public enum NotificationType : int
    {
        Single,
        Repeated
    }
}
