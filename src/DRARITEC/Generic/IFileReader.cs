using System.IO;

namespace DRARITEC.Generic
{
    /// <summary>
    /// Объект, открывающий файлы для чтения.
    /// </summary>
    public interface IFileReader
    {
        /// <summary>
        /// Открыть файл. Бросает исключение, если файл не удаётся открыть.
        /// </summary>
        TextReader OpenFile(string filename);


        /// <summary>
        /// Открыть файл. Возвращает NULL, если файл не удаётся открыть.
        /// </summary>
        TextReader TryOpenFile(string filename);
    }
}
