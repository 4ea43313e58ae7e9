namespace PatrolCafe.Cafe.Rooms
{
    /// <summary>
    /// Values are fixed explicitly, 0 to 4, so reordering the members keeps the numbers.
    /// </summary>
    public enum RoomTypes
    {
        Hall = 0,
        Terrace = 1,
        LivingRoom = 2,
        Veranda = 3,
        Basement = 4
    }
}
