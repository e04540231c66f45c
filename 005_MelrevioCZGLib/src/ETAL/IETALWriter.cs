/*
 * Write-side counterpart of IETALReader. Values are addressed by section name, element key (string
 * or int) and parameter index, or by a parameter name, with typed overloads for the value.
 * WriteSection returns an IETALSectionWriter whose WriteElement gives element writers, so a
 * section name need not be repeated on every call. Resource methods add an integer subkey under
 * the element key, and WriteNamedParameterToResource drops both section and key.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.ETAL
{
    /// <summary>
    /// Интерфейс класса, предоставляющего доступ к документу ETAL для записи
    /// </summary>
    public interface IETALWriter
    {
        /// <summary>
        /// Starts a new component part in the section; the second overload also gives the part a
        /// name, which GetSectionElementsCount and GetSectionFirstElementIndex can take as
        /// partName.
        /// </summary>
        void NewComponentPart(string sectionName);

        void NewComponentPart(string sectionName, string componentPartName);

        void SetComponentType(string sectionName, string componentType);

        void SetElementParameterAlignment(string sectionName, int parameterIndex, ETALParameterAlignment alignment);

        void SetElementKeyAlignment(string sectionName, ETALParameterAlignment alignment);

        void SetComponentDescription(string sectionName, IEnumerable<string> description);

        void SetComponentShortDescription(string sectionName, string description);
        
        void SetElementDescription(string sectionName, string elementKey, IEnumerable<string> description);

        void SetElementShortDescription(string sectionName, string elementKey, string description);

        void WriteElementParameter(string sectionName, string elementKey, int parameterIndex, string paramValue);

        void WriteElementParameter(string sectionName, string elementKey, int parameterIndex, bool paramValue);

        void WriteElementParameter(string sectionName, string elementKey, int parameterIndex, int paramValue);

        /// <summary>
        /// With a string key there is no long overload, so a long value such as 5L binds here
        /// through the implicit long-to-double conversion rather than to the object overload.
        /// </summary>
        void WriteElementParameter(string sectionName, string elementKey, int parameterIndex, double paramValue);

        void WriteElementParameter(string sectionName, string elementKey, int parameterIndex, uint paramValue);

        /// <summary>
        /// Same as the double overload but with an explicit precision for how the value is written.
        /// </summary>
        void WriteElementParameter(string sectionName, string elementKey, int parameterIndex, double paramValue, int precision);

        /// <summary>
        /// Catch-all for values whose static type matches none of the typed overloads; C# overload
        /// resolution picks it only when no better conversion exists.
        /// </summary>
        void WriteElementParameter(string sectionName, string elementKey, int parameterIndex, object paramValue);



        void WriteElementParameter(string sectionName, int elementKey, int parameterIndex, string paramValue);

        void WriteElementParameter(string sectionName, int elementKey, int parameterIndex, bool paramValue);

        void WriteElementParameter(string sectionName, int elementKey, int parameterIndex, int paramValue);

        /// <summary>
        /// With an int key there is no uint overload, so a uint value binds here by implicit
        /// conversion to long, ahead of the double and object overloads.
        /// </summary>
        void WriteElementParameter(string sectionName, int elementKey, int parameterIndex, long paramValue);

        void WriteElementParameter(string sectionName, int elementKey, int parameterIndex, double paramValue);

        void WriteElementParameter(string sectionName, int elementKey, int parameterIndex, object paramValue);

        /// <summary>
        /// Returns a section writer tied to sectionName, whose DocumentWriter points back to this
        /// writer.
        /// </summary>
        IETALSectionWriter WriteSection(string sectionName);

        void WriteElementNamedParameter(string sectionName, string elementKey, string parameterName, int paramValue);

        void WriteElementNamedParameter(string sectionName, string elementKey, string parameterName, string paramValue);

        void RemoveRangeParameters(string componentName, string elementKey, int maxIndex);

        void WriteElementNamedParameterToResource(string sectionName, string key, int subKey, LangStringParameter paramValue);

        void WriteElementNamedParameterToResource(string sectionName, int key, int subKey, LangStringParameter paramValue);

        void WriteElementNamedParameterToResource(string sectionName, string key, int subKey, string paramName, string paramValue);

        void WriteElementNamedParameterToResource(string sectionName, int key, int subKey, string paramName, string paramValue);

        /// <summary>
        /// Pairs with IETALReader.ReadNamedParameterFromResource, which reads such a name back with
        /// an int default.
        /// </summary>
        void WriteNamedParameterToResource(string parameterName, string paramValue);

        void WriteNamedParameterToResource(string parameterName, int paramValue);

        int GetSectionElementsCount(string sectionName, string partName = "");

        /// <summary>
        /// Query on the writer: the index of the first element whose parameter at paramIndex equals
        /// paramValue, optionally within a named part.
        /// </summary>
        int GetSectionFirstElementIndex(string sectionName, int paramIndex, string paramValue, string partName = "");
    }
}
