using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRARITEC.Generic.Config
{
    /// <summary>
    /// Интерфейс конфигурационной таблицы.
    /// </summary>
    public interface IConfigTable
    {
        /// <summary>
        /// Тип таблицы.
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Название таблицы.
        /// </summary>
        string ReadableName { get; }


        /// <summary>
        /// Перечисление всех строк таблицы. 
        /// </summary>
        IEnumerable<string[]> Rows { get; }


        /// <summary>
        /// Заголовок таблицы
        /// </summary>
        string[] Header { get; }


        /// <summary>
        /// Перечисление всех файлов, в которых таблица была загружена.
        /// </summary>
        IEnumerable<string> SourceFiles { get; }
            
        /// <summary>
        /// Загрузить данные.
        /// </summary>
        /// <param name="stringTable">Загружаемые данные.</param>
        /// <param name="sourceFiles">Файлы, из которых таблица была загружена.</param>
        void LoadData(string[][] stringTable, IEnumerable<string> sourceFiles);


        /// <summary>
        /// Загрузить данные.
        /// </summary>
        void LoadData(string[][] stringTable);


        /// <summary>
        /// Произвести валидацию таблицы.
        /// </summary>
        bool Validate();


        /// <summary>
        /// Произвести обработку данных после загрузки.
        /// </summary>
        void Process();


        /// <summary>
        /// Выгрузить данные.
        /// </summary>
        void DropData();


        /// <summary>
        /// Событие, оповещающее наблюдателей о том, что валидация провалилась.
        /// Предоставляет номер строки, номер колонки и значение, проваливающее валидацию.
        /// </summary>
        event Action<IConfigTable, int, int, string> ValidationFailed;


        /// <summary>
        /// Получить int из таблицы.
        /// </summary>
        int GetInt(int row, int column);


        /// <summary>
        /// Получить float из таблицы.
        /// </summary>
        float GetFloat(int row, int column);


        /// <summary>
        /// Получить string из таблицы.
        /// </summary>
        string GetString(int row, int column);


        /// <summary>
        /// Проверить, есть ли что-то в ячейке.
        /// </summary>
        bool CheckCell(int row, int column);
    }
}
