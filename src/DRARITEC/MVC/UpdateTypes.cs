namespace DRARITEC.MVC
{
    /// <summary>
    /// Стадии обновления объекта.
    /// </summary>
    public enum UpdateTypes
    {
        /// <summary>
        /// Each phase has an in-progress value followed by a completed value.
        /// </summary>
        Updating,
        Updated,
        LateUpdating,
        LateUpdated
    }
}
