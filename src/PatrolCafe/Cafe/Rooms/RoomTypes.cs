namespace PatrolCafe.Cafe.Rooms
{
    /// <summary>
    /// Values are fixed explicitly, 0 to 4 (None, no room, is -1), so reordering the members keeps the numbers.
    /// </summary>
    public enum RoomTypes
    {
        None = -1,
        Hall = 0,
        Terrace = 1,
        LivingRoom = 2,
        Veranda = 3,
        Basement = 4
    }
}
