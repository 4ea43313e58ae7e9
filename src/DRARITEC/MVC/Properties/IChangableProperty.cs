namespace DRARITEC.MVC.Properties
{
    /// <summary>
    /// Callers that react to IsChanged should call Reset afterwards, or it stays true.
    /// </summary>
    public interface IChangableProperty
    {
        /// <summary>
        /// Обнуление состояния свойства. После вызова этого метода IsChanged должно возвращать false не зависимо от того, изменилось ли значение свойства с момента его создания.
        /// </summary>
        void Reset();


        /// <summary>
        /// Показывает, изменилось ли значение исходного свойства с момента последнего вызова Reset()
        /// </summary>
        bool IsChanged { get; }
    }
}
