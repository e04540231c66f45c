using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using System.Net;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.ETAL
{
    /// <summary>
    /// Интерфейс класса, предоставляющего доступ к информации, хранимой в документе ETAL 
    /// </summary>
    public interface IETALReader
    {
        /// <summary>
        /// Метод, определяющий наличие секции
        /// </summary>
        /// <param name="sectionName">Имя секции</param>
        /// <returns>Булево значение свойства, определяющий наличие секции в документе</returns>
        bool SectionExists(string sectionName);

        /// <summary>
        /// Returns whether the section holds an element with this key; the element-level
        /// counterpart of SectionExists.
        /// </summary>
        bool KeyExists(string sectionName, string keyName);

        /// <summary>
        /// Returns the keys of all elements in the section as a list of strings.
        /// </summary>
        List<String> GetElementsKeys(string sectionName);

        /// <summary>
        /// Returns the elements of the section as ETALElement objects rather than bare keys.
        /// </summary>
        List<ETALElement> GetElements(string sectionName);
        /// <summary>
        /// Метод, возвращающий количество ключей в секции
        /// </summary>
        /// <param name="sectionName">Имя секции</param>
        /// <returns>Количество ключей в секции, целое</returns>
        int GetElementsCount(string sectionName);

        /// <summary>
        /// Метод, возвращающий количество ключей в секции, удовлетворяющих заданному паттерну ключа
        /// </summary>
        /// <param name="sectionName">Имя секции</param>
        /// <param name="elementKeyMask">Паттерн ключа секции</param>
        /// <returns>Количество ключей в секции, целое</returns>
        int GetElementsCount(string sectionName, string elementKeyMask);

        /// <summary>
        /// Метод, возвращающий строковое значение заданного параметра заданного элемента в заданной секции
        /// </summary>
        /// <param name="sectionName">Имя секции</param>
        /// <param name="elementKey">Ключ элемента</param>
        /// <param name="parameterIndex">Индекс параметра элемента</param>
        /// <param name="defaultValue">Значение, возвращаемое в случае, когда параметра с заданным индексом не существует</param>
        /// <returns>Строковое выражение параметра</returns>
        string ReadElementParameterAsString(string componentString, string elementKey, int paramNumber = 0, string defaultValue = "");

        /// <summary>
        /// Метод, возвращающий целое значение заданного параметра заданного элемента в заданной секции
        /// </summary>
        /// <param name="sectionName">Имя секции</param>
        /// <param name="elementKey">Ключ элемента</param>
        /// <param name="parameterIndex">Индекс параметра элемента</param>
        /// <param name="defaultValue">Значение, возвращаемое в случае, когда параметра с заданным индексом не существует</param>
        /// <returns>Целое выражение параметра</returns>
        int ReadElementParameterAsInt(string sectionName, string elementKey, int parameterIndex = 0, int defaultValue = 0);
        /// <summary>
        /// Unsigned and 64-bit variants of the integer read; as with the other typed reads,
        /// defaultValue is returned when the parameter is absent.
        /// </summary>
        uint ReadElementParameterAsUInt(string sectionName, string elementKey, int parameterIndex, uint defaultValue);
        long ReadElementParameterAsLong(string sectionName, string elementKey, int parameterIndex, long defaultValue);
        ulong ReadElementParameterAsULong(string sectionName, string elementKey, int parameterIndex, ulong defaultValue);

        /// <summary>
        /// Метод, возвращающий логическое значение заданного параметра заданного элемента в заданной секции
        /// </summary>
        /// <param name="sectionName">Имя секции</param>
        /// <param name="elementKey">Ключ элемента</param>
        /// <param name="parameterIndex">Индекс параметра элемента</param>
        /// <param name="defaultValue">Значение, возвращаемое в случае, когда параметра с заданным индексом не существует</param>
        /// <returns>Логическое выражение параметра</returns>
        bool ReadElementParameterAsBool(string sectionName, string elementKey, int parameterIndex = 0, bool defaultValue = false);

        /// <summary>
        /// Метод, возвращающий вещественное значение заданного параметра заданного элемента в заданной секции
        /// </summary>
        /// <param name="sectionName">Имя секции</param>
        /// <param name="elementKey">Ключ элемента</param>
        /// <param name="parameterIndex">Индекс параметра элемента</param>
        /// <param name="defaultValue">Значение, возвращаемое в случае, когда параметра с заданным индексом не существует</param>
        /// <returns>Вещественное выражение параметра</returns>
        double ReadElementParameterAsDouble(string sectionName, string elementKey, int parameterIndex, double defaultValue = 0);

        /// <summary>
        /// The first argument is named componentName but plays the same role as sectionName in the
        /// other reads.
        /// </summary>
        IPAddress ReadElementParameterAsIpAddress(string componentName, string elementKey, int parameterIndex, IPAddress defaultValue);

        /// <summary>
        /// Метод, возвращающий строковое значение заданного параметра заданного элемента в заданной секции
        /// </summary>
        /// <param name="sectionName">Имя секции</param>
        /// <param name="elementKey">Ключ элемента</param>
        /// <param name="parameterIndex">Индекс параметра элемента</param>
        /// <param name="defaultValue">Значение, возвращаемое в случае, когда параметра с заданным индексом не существует</param>
        /// <returns>Строковое выражение параметра</returns>
        string ReadElementParameterAsString(string sectionName, int elementKey, int parameterIndex = 0, string defaultValue = "");

        /// <summary>
        /// Метод, возвращающий целое значение заданного параметра заданного элемента в заданной секции
        /// </summary>
        /// <param name="sectionName">Имя секции</param>
        /// <param name="elementKey">Ключ элемента</param>
        /// <param name="parameterIndex">Индекс параметра элемента</param>
        /// <param name="defaultValue">Значение, возвращаемое в случае, когда параметра с заданным индексом не существует</param>
        /// <returns>Целое выражение параметра</returns>
        int ReadElementParameterAsInt(string sectionName, int elementKey, int parameterIndex = 0, int defaultValue = 0);

        /// <summary>
        /// Метод, возвращающий логическое значение заданного параметра заданного элемента в заданной секции
        /// </summary>
        /// <param name="sectionName">Имя секции</param>
        /// <param name="elementKey">Ключ элемента</param>
        /// <param name="parameterIndex">Индекс параметра элемента</param>
        /// <param name="defaultValue">Значение, возвращаемое в случае, когда параметра с заданным индексом не существует</param>
        /// <returns>Логическое выражение параметра</returns>
        bool ReadElementParameterAsBool(string sectionName, int elementKey, int parameterIndex = 0, bool defaultValue = false);

        /// <summary>
        /// Метод, возвращающий вещественное значение заданного параметра заданного элемента в заданной секции
        /// </summary>
        /// <param name="sectionName">Имя секции</param>
        /// <param name="elementKey">Ключ элемента</param>
        /// <param name="parameterIndex">Индекс параметра элемента</param>
        /// <param name="defaultValue">Значение, возвращаемое в случае, когда параметра с заданным индексом не существует</param>
        /// <returns>Вещественное выражение параметра</returns>
        double ReadElementParameterAsDouble(string sectionName, int elementKey, int parameterIndex, double defaultValue = 0);

        /// <summary>
        /// Integer-key overload of the IP address read; componentName names the section here too.
        /// </summary>
        IPAddress ReadElementParameterAsIpAddress(string componentName, int elementKey, int parameterIndex, IPAddress defaultValue);


        /// <summary>
        /// Returns the key of the element at the given position in the section, so elements can be
        /// walked by index.
        /// </summary>
        string ReadElementKey(string componentString, int number);

        /// <summary>
        /// Returns the full section description as an array of lines; SetComponentDescription on
        /// the writer takes a sequence of lines to match.
        /// </summary>
        string[] ReadComponentDescription(string sectionName);

        /// <summary>
        /// Returns the one-line description of the section.
        /// </summary>
        string ReadComponentShortDescription(string sectionName);

        /// <summary>
        /// Returns the full description of one element as an array of lines.
        /// </summary>
        string[] ReadElementDescription(string sectionName, string elementKey);

        /// <summary>
        /// Returns the one-line description of one element.
        /// </summary>
        string ReadElementShortDescription(string sectionName, string elementKey);

        /// <summary>
        /// Returns a reader bound to one section, so later calls need not repeat the section name.
        /// </summary>
        IETALSectionReader Section(string sectionName);

        /// <summary>
        /// Reads a parameter by name instead of by position; defaultValue is returned when it is
        /// absent.
        /// </summary>
        string ReadElementNamedParameter(string componentName, string elementKey, string paramName, string defaultValue);

        /// <summary>
        /// Returns how many parameters the element's record holds, which bounds the parameterIndex
        /// of the typed reads.
        /// </summary>
        int GetRecordParametersCount(string componentName, string elementKey);

        /// <summary>
        /// Counts the element resources of the section, kept apart from its ordinary elements.
        /// </summary>
        int GetElementsResourcesCount(string componentName);

        /// <summary>
        /// Resource reads add a subkey, so one element can hold several named values in resources.
        /// </summary>
        string ReadElementNamedParameterFromResource(string componentName, string elementKey, int subkey, string paramName, string defaultValue = "");

        string ReadElementNamedParameterFromResource(string componentName, int elementKey, int subkey, string paramName, string defaultValue = "");

        /// <summary>
        /// Fills the given LangStringParameter in place instead of returning a value.
        /// </summary>
        void ReadElementNamedParameterFromResource(string componentName, string elementKey, int subkey, string defaultValue, LangStringParameter parameter);

        void ReadElementNamedParameterFromResource(string componentName, int elementKey, int subkey, string defaultValue, LangStringParameter parameter);

        /// <summary>
        /// Same fill-in-place read for the LZG2 parameter type, with an integer element key.
        /// </summary>
        void ReadElementNamedParameterFromResource(string componentName, int elementKey, int subkey, string defaultValue, LZGLangStringParameter parameter);

        void ReadElementNamedParameterFromResource(string componentName, string elementKey, int subkey, string defaultValue, LZGLangStringParameter parameter);

        /// <summary>
        /// Fills an expression parameter; unlike the string variants, no default value is passed.
        /// </summary>
        void ReadElementNamedParameterFromResource(string componentName, string elementKey, int subkey, LZGLangExpressionParameter parameter);

        /// <summary>
        /// Reads a named resource parameter that belongs to no section or element.
        /// </summary>
        int ReadNamedParameterFromResource(string paramName, int defaultValue);
    }
}
