namespace DRARITEC.Generic.Config
{
    /// <summary>
    /// Конфигурационная таблица с именем.
    /// </summary>
    public interface INamedConfigTable: IConfigTable
    {
        /// <summary>
        /// Имя таблицы.
        /// </summary>
        string Name { get; }
    }
}
