/*
 * Reads one positional parameter of an element, fixed at construction by reader and index, by
 * forwarding each call to IETALElementReader with ParamterIndex.
 */
using System;

namespace Melrevio.CZGLib.ETAL
{
    internal class ETALParameterReader : IETALParameterReader
    {
        public IETALElementReader ElementReader { get; private set; }

        public ETALParameterReader(IETALElementReader elementReader, int paramIndex) {
            // A null reader fails here rather than on the first read.
            if (elementReader == null) throw new ArgumentNullException("elementReader");

            ElementReader = elementReader;
            ParamterIndex = paramIndex;
        }

        public int ParamterIndex { get; private set; }

        public bool IsEmpty {
            get { return ElementReader.ParameterIsEmpty(ParamterIndex); }
        }

        public string AsString() {
            // Relies on the element reader's own empty-string default.
            return ElementReader.ParameterAsString(ParamterIndex);
        }

        public string AsString(string defaultValue) {
            return ElementReader.ParameterAsString(ParamterIndex, defaultValue);
        }

        public int AsInt(int defaultValue = 0) {
            // Conversion and fallback are done by the element reader, unlike
            // ETALNamedParameterReader, which converts the string itself.
            return ElementReader.ParameterAsInt(ParamterIndex, defaultValue);
        }

        public double AsDouble(double defaultValue = 0) {
            return ElementReader.ParameterAsDouble(ParamterIndex, defaultValue);
        }

        public bool AsBool(bool defaultValue = false) {
            return ElementReader.ParameterAsBool(ParamterIndex, defaultValue);
        }
    }
}
