using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DRARITEC.Generic.Routines
{
    /// <summary>
    /// Интерфейс запускаемых корутин.
    /// </summary>
    public interface IRoutineExecutor
    {
        /// <summary>
        /// Запустить корутину.
        /// </summary>
        /// <param name="routine">Корутина для запуска. </param>
        IRoutine StartRoutine(IEnumerator routine);

        /// <summary>
        /// Overload for a routine that is already an IRoutine; the returned IRoutine is what
        /// StopRoutine takes to stop it.
        /// </summary>
        IRoutine StartRoutine(IRoutine cr);


        /// <summary>
        /// Остановить корутину.
        /// </summary>
        /// <param name="cr">Корутина для остановки. </param>
        void StopRoutine(IRoutine cr);
    }        

    /// <summary>
    /// Предикат без параметров.
    /// </summary>
    public delegate bool Predicate();
}
