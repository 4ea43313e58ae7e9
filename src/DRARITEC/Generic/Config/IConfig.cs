using System;
using UnityEngine;

namespace DRARITEC.Generic.Config
{
    /// <summary>
    /// Общий интерфейс конфига.
    /// </summary>
    public interface IConfig
    {
        /// <summary>
        /// Получить таблицу по типу.
        /// </summary>
        T GetTable<T>() where T: class, IConfigTable;

        /// <summary>
        /// Получить именную таблицу.
        /// </summary>
        T GetTable<T>(string name) where T: class, INamedConfigTable;

        /// <summary>
        /// Загрузить все таблицы.
        /// </summary>
        void LoadAll();

        /// <summary>
        /// Провести валидацию всех таблиц.
        /// </summary>
        /// <param name="errorHandler">Действие для обработки ошибок валидации.</param>
        bool ValidateAll(Action<string> errorHandler);

        /// <summary>
        /// Загрузить таблицу.
        /// </summary>
        T LoadTable<T>(System.IO.StreamReader reader) where T: class, IConfigTable, new();
    }
}
