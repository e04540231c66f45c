/*
 * Reads one keyed element of an ETAL section. Its parameters can be read by index as string, int,
 * uint, double or bool, or by name. It offers nested readers for single parameters and a link back
 * to the document reader.
 */
namespace Melrevio.CZGLib.ETAL
{
    public interface IETALElementReader
    {
        IETALReader DocumentReader
        {
            get;
        }
        string SectionName { get; }
        string ElementKey { get; }
        /// <summary>
        /// Each typed read comes in a pair, one taking a defaultValue and one without.
        /// </summary>
        string ParameterAsString(int paramIndex, string defaultValue);
        string ParameterAsString(int paramIndex);
        int ParameterAsInt(int paramIndex, int defaultValue);
        int ParameterAsInt(int paramIndex);
        uint ParameterAsUInt(int paramIndex, uint defaultValue);
        uint ParameterAsUInt(int paramIndex);
        double ParameterAsDouble(int paramIndex, double defaultValue);
        double ParameterAsDouble(int paramIndex);
        bool ParameterAsBool(int paramIndex, bool defaultValue);
        bool ParameterAsBool(int paramIndex);
        bool ParameterIsEmpty(int paramIndex);
        IETALParameterReader Parameter(int paramIndex);
        string NamedParameterAsString(string paramName, string defaultValue);
        IETALNamedParameterReader NamedParameter(string paramName);
        int ParametersCount();
        /// <summary>
        /// The resource reads take an int subkey. One fills a LangStringParameter and returns
        /// nothing; the other returns the string.
        /// </summary>
        void ReadNamedParameterFromResource(int subkey, string defaultValue, CZG.LangStringParameter parameter);
        string ReadNamedParameterFromResource(int subkey, string paramName, string defaultValue);
    }
}
