/*
 * Reads one named parameter of an element through its IETALElementReader, and converts the string
 * with extension methods for the typed getters.
 */
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.ETAL
{
    internal class ETALNamedParameterReader : IETALNamedParameterReader
    {
        private readonly IETALElementReader _elementReader;
        private readonly string _paramName;

        public ETALNamedParameterReader(IETALElementReader elementReader, string paramName) {
            _elementReader = elementReader;
            _paramName = paramName;
        }

        public bool IsEmpty {
            get {
                // Uses the empty default, so a missing parameter and an empty value both count as
                // empty.
                return AsString().IsEmpty();
            }
        }

        public string AsString(string defaultValue) {
            return
                _elementReader.NamedParameterAsString(_paramName, defaultValue);
        }

        public string AsString() {
            return AsString(string.Empty);
        }

        public int AsInt(int defaultValue = 0) {
            // Reads with an empty default and leaves the fallback to the conversion, which
            // receives defaultValue.
            return AsString().ToInt(defaultValue);
        }

        public double AsDouble(double defaultValue = 0) {
            return AsString().ToDouble(defaultValue);
        }

        public bool AsBoold(bool defaultValue = false) {
            return AsString().ToBool(defaultValue);
        }
    }
}
