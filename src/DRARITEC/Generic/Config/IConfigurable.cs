using UnityEngine;
 
namespace DRARITEC.Generic.Config
{
    /// <summary>
    /// Конфигурируемый объект.
    /// </summary>
    public interface IConfigurable
    {
        /// <summary>
        /// Произвести конфигурирование.
        /// </summary>
        void Configure(params IConfigTable[] configTables);
    }
}
