using System.Collections;
using UnityEngine;

namespace DRARITEC.Generic.Routines
{
    /// <summary>
    /// Интерфейс корутины.
    /// </summary>
    public interface IRoutine: IEnumerator
    {
        /// <summary>
        /// Запущена ли корутина?
        /// </summary>
        bool IsStarted { get; }


        /// <summary>
        /// Закночена ли корутина?
        /// </summary>
        bool IsFinished { get; }


        /// <summary>
        /// Остановить корутину.
        /// </summary>
        void Break();


        /// <summary>
        /// Значение корутины на момент её окончания.
        /// </summary>
        object ExitValue { get; }
    }
}
