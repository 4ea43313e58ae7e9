namespace DRARITEC.MVC.Properties
{
    /// <summary>
    /// Интерфейс проверки.
    /// </summary>
    public interface IPropertyChecker
    {
        /// <summary>
        /// Check takes nothing and returns nothing; any result is a side effect.
        /// </summary>
        void Check();
    }
}
