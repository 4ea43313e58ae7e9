/// <summary>
/// None is the zero default; the other members name readiness to upgrade, downgrade or reset.
/// </summary>
public enum DebugRoomState
{
    None,
    IsReadyToUpgrade,
    IsReadyToDowngrade,
    IsReadyToReset,
}
