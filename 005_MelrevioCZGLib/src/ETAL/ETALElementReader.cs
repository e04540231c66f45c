/*
 * Reads the parameters of one element, identified by section name and key, by forwarding each call
 * to the IETALReader taken from the section reader. Positional parameters are read by index with
 * an optional default, and overloads without one fall back to an empty string, 0 or false.
 * Parameter and NamedParameter return small reader objects bound to this element that defer to
 * these same methods. Named and resource-backed values are also fetched through DocumentReader, so
 * this class holds no data beyond the key and section name.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using System;

namespace Melrevio.CZGLib.ETAL
{
    internal class ETALElementReader : IETALElementReader
    {
        private readonly string elementKey;

        /// <summary>
        /// No lookup happens here; a missing section or key only shows up later, when a read
        /// returns its default.
        /// </summary>
        public ETALElementReader(IETALSectionReader sectionReader, string elementKey) {
            // Ключ может отсутствовать
            this.elementKey = elementKey;
            DocumentReader = sectionReader.DocumentReader;
            SectionName = sectionReader.SectionName;
        }

        #region IETALElementReader Members

        public IETALReader DocumentReader { get; private set; }
        public string SectionName { get; private set; }

        public string ElementKey {
            get { return elementKey; }
        }

        #region Чтение значений параметров как перечисленных типов

        public string ParameterAsString(int paramIndex, string defaultValue) {
            return DocumentReader.ReadElementParameterAsString(SectionName, elementKey, paramIndex, defaultValue);
        }

        public string ParameterAsString(int paramIndex) {
            return ParameterAsString(paramIndex, String.Empty);
        }

        public int ParameterAsInt(int paramIndex, int defaultValue) {
            return DocumentReader.ReadElementParameterAsInt(SectionName, elementKey, paramIndex, defaultValue);
        }

        public int ParameterAsInt(int paramIndex) {
            return ParameterAsInt(paramIndex, 0);
        }

        public uint ParameterAsUInt(int paramIndex, uint defaultValue) {
            return DocumentReader.ReadElementParameterAsUInt(SectionName, elementKey, paramIndex, defaultValue);
        }

        public uint ParameterAsUInt(int paramIndex) {
            return ParameterAsUInt(paramIndex, 0);
        }

        public double ParameterAsDouble(int paramIndex, double defaultValue) {
            return DocumentReader.ReadElementParameterAsDouble(SectionName, elementKey, paramIndex, defaultValue);
        }

        public double ParameterAsDouble(int paramIndex) {
            return ParameterAsDouble(paramIndex, 0);
        }

        public bool ParameterAsBool(int paramIndex, bool defaultValue) {
            return DocumentReader.ReadElementParameterAsBool(SectionName, elementKey, paramIndex, defaultValue);
        }

        public bool ParameterAsBool(int paramIndex) {
            return ParameterAsBool(paramIndex, false);
        }

        #endregion

        /// <summary>
        /// Проверяет является ли содержимое ключа Пустой строкой.
        /// </summary>
        /// <param name="paramIndex">Параметр ключа.</param>
        /// <returns>True - если параметр является пустой строкой, иначе False.</returns>
        public bool ParameterIsEmpty(int paramIndex) {
            // Because the parameterless ParameterAsString uses an empty default, a missing
            // section, key or parameter counts as empty just like a stored empty value.
            return ParameterAsString(paramIndex).IsEmpty();
        }

        public IETALParameterReader Parameter(int paramIndex) {
            // Creates a reader for one index of this element; nothing is read until one of its As
            // methods is called.
            return new ETALParameterReader(this, paramIndex);
        }

        #region Именованные параметры
        public string NamedParameterAsString(string paramName, string defaultValue) {
            return DocumentReader.ReadElementNamedParameter(SectionName, elementKey, paramName, defaultValue);
        }

        public IETALNamedParameterReader NamedParameter(string paramName) {
            return new ETALNamedParameterReader(this, paramName);
        }
        #endregion

        #region Параметры в отдельных файлах
        /// <summary>
        /// With ETALReader this counts the parameters stored on the record itself, returning 0 when
        /// the section or record is missing.
        /// </summary>
        public int ParametersCount() {
            return DocumentReader.GetRecordParametersCount(SectionName, elementKey);
        }

        /// <summary>
        /// Fills the Ru, En and Es values of parameter in place from the resource item at subkey;
        /// with ETALReader each language keeps its current value when the resource lacks it.
        /// </summary>
        public void ReadNamedParameterFromResource(int subkey, string defaultValue, LangStringParameter parameter) {
            DocumentReader.ReadElementNamedParameterFromResource(SectionName, elementKey, subkey, defaultValue, parameter);
        }

        public string ReadNamedParameterFromResource(int subkey, string paramName, string defaultValue) {
            return DocumentReader.ReadElementNamedParameterFromResource(SectionName, elementKey, subkey, paramName, defaultValue);
        }
        #endregion
        #endregion
    }
}
