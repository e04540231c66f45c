/*
 * Reads an ETALDocument held in CzgFile, loaded from a file path, a stream or a string, and
 * answers lookups by section name, element key, parameter index or parameter name. Each read
 * starts from CzgFile.GetSection or CzgFile.SectionResource and walks down to a record or resource
 * item, and most reads return a caller-given default, an empty value or 0 when a step is missing.
 * Typed reads fetch the string form first and convert it with extension methods, and integer keys
 * become invariant-culture strings so they address the same records as text keys. Section returns
 * an ETALSectionReader whose element readers call back into these methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.ETAL
{
    internal class ETALReader : IETALReader
    {
        /// <summary>
        /// Set by each public constructor and by LoadString; all lookups assume it is not null.
        /// </summary>
        public ETALDocument CzgFile { get; private set; }

        /// <summary>
        /// Used only by LoadString, which assigns CzgFile after loading.
        /// </summary>
        private ETALReader() { }

        public ETALReader(string fileName) {
            if (fileName == null) throw new ArgumentNullException("fileName");
            // Existence is checked before ETALDocument is built, so a missing path gives
            // FileNotFoundException here.
            if (!File.Exists(fileName)) throw new FileNotFoundException();
            CzgFile = new ETALDocument(fileName, false);
        }

        public ETALReader(Stream stream) {
            if (stream == null) throw new ArgumentNullException("stream");
            CzgFile = new ETALDocument(stream);
        }

        /// <summary>
        /// Builds a document from in-memory text; if Load throws, no reader is returned.
        /// </summary>
        public static ETALReader LoadString(string str) {
            var res = new ETALReader();
            var doc = new ETALDocument();
            using (var reader = new StringReader(str))
                doc.Load(reader);
            res.CzgFile = doc;
            return res;
        }

        /// <summary>
        /// Invariant formatting gives the same key text under any culture; for example 42 becomes
        /// "42" and -5 becomes "-5".
        /// </summary>
        private static string ConvertIntToString(int value) {
            return value.ToString(ETALFormatInfo.NumberFormat);
        }

        #region IEtalReader members
        #region SectionExists

        public bool SectionExists(string componentName) {
            return CzgFile.SectionExists(componentName);
        }

        #endregion

        #region KeyExists

        public bool KeyExists(string componentName, string keyName) {
            var section = CzgFile.GetSection(componentName);
            // A missing section gives false; otherwise keyName is tested with In against the keys
            // of the section's records.
            return section != null && keyName.In(from ETALElement x in section.Records select x.Key);
        }

        #endregion

        #region GetElementsKeys

        public List<string> GetElementsKeys(string sectionName) {
            var section = CzgFile.GetSection(sectionName);
            // A missing section gives an empty list rather than null.
            return section != null ? (from ETALElement x in section.Records select x.Key).ToList() : new List<string>();
        }

        #endregion

        #region GetElements

        public List<ETALElement> GetElements(string sectionName) {
            var section = CzgFile.GetSection(sectionName);
            // ToList copies the record sequence into a new list, so adding or removing items in
            // the result leaves the section unchanged; a missing section yields an empty list,
            // never null.
            return (section == null ? null : section.Records.ToList()) ?? new List<ETALElement>();
        }

        #endregion

        #region GetElementsCount

        public int GetElementsCount(string componentName) {
            var section = CzgFile.GetSection(componentName);
            return section != null ? section.Records.Count : 0;
        }

        public int GetElementsCount(string componentName, string keyMask) {
            var section = CzgFile.GetSection(componentName);
            if (section != null) {
                // Формируем регулярное выражение по маске
                string exp = keyMask.Replace("*", ".*");
                var regex = new Regex(exp);
                // Возвращаем число сопоставлений найденные в запрашиваемой секции
                return section.Records.Count(record => regex.IsMatch(record.Key));
            }
            // Если секция не найдена то возвращаем 0
            return 0;
        }

        #endregion

        #region ReadElementParameterAsXXX

        /// <summary>
        /// Returns defautValue when the section, the record or the index is missing, or when the
        /// stored parameter is null or empty; example: a record with parameters "5" and "" gives
        /// "5" for index 0 and the default for indexes 1 and 2.
        /// </summary>
        public string ReadElementParameterAsString(string componentName, string elementKey, int parameterIndex,
                                                   string defautValue) {
            var section = CzgFile.GetSection(componentName);
            if (section != null) {
                var record = section.GetRecord(elementKey);
                if (record != null && record.Parameters.Count > parameterIndex) {
                    var param = record.Parameters[parameterIndex];
                    if (!string.IsNullOrEmpty(param))
                        return param;
                }
            }
            return defautValue; // Если все проверки не прошли
        }

        public int ReadElementParameterAsInt(string componentName, string elementKey, int parameterIndex,
                                             int defautValue) {
            // Passes null as the string default so a missing or empty parameter reaches ToInt as
            // null, with defautValue handed to ToInt; the other typed readers below follow the
            // same pattern.
            return ReadElementParameterAsString(componentName, elementKey, parameterIndex, null).ToInt(defautValue);
        }

        public uint ReadElementParameterAsUInt(string componentName, string elementKey, int parameterIndex,
            uint defaultValue)
        {
            return ReadElementParameterAsString(componentName, elementKey, parameterIndex, null).ToUInt(defaultValue);
        }

        public long ReadElementParameterAsLong(string componentName, string elementKey, int parameterIndex,
            Int64 defautValue) {
            return ReadElementParameterAsString(componentName, elementKey, parameterIndex, null).ToLong(defautValue);
        }

        public UInt64 ReadElementParameterAsULong(string componentName, string elementKey, int parameterIndex,
            UInt64 defautValue) {
            return
                ReadElementParameterAsString(componentName, elementKey, parameterIndex, null).ToULong(defautValue);
        }

        public bool ReadElementParameterAsBool(string componentName, string elementKey, int parameterIndex,
                                               Boolean defaultValue) {
            return ReadElementParameterAsString(componentName, elementKey, parameterIndex, null).ToBool(defaultValue);
        }

        public double ReadElementParameterAsDouble(string componentName, string elementKey, int parameterIndex,
                                                   double defaultValue) {
            return ReadElementParameterAsString(componentName, elementKey, parameterIndex, null).ToDouble(defaultValue);
        }

        public IPAddress ReadElementParameterAsIpAddress(string componentName, string elementKey, int parameterIndex,
                                                         IPAddress defaultValue) {
            return
                ReadElementParameterAsString(componentName, elementKey, parameterIndex, null).ToIpAddress(defaultValue);
        }

        /// <summary>
        /// The integer-key overloads format the key with ConvertIntToString and delegate, so key 7
        /// and key "7" read the same record.
        /// </summary>
        public string ReadElementParameterAsString(string componentName, int elementKey, int parameterIndex,
                                                   string defaultValue) {
            return ReadElementParameterAsString(componentName, ConvertIntToString(elementKey), parameterIndex,
                                                defaultValue);
        }

        public int ReadElementParameterAsInt(string componentName, int elementKey, int parameterIndex,
                                             int defaultValue) {
            return ReadElementParameterAsInt(componentName, ConvertIntToString(elementKey), parameterIndex, defaultValue);
        }

        public bool ReadElementParameterAsBool(string componentName, int elementKey, int parameterIndex,
                                               bool defaultValue) {
            return ReadElementParameterAsBool(componentName, ConvertIntToString(elementKey), parameterIndex,
                                              defaultValue);
        }

        public double ReadElementParameterAsDouble(string componentName, int elementKey, int parameterIndex,
                                                   double defaultValue) {
            return ReadElementParameterAsDouble(componentName, ConvertIntToString(elementKey), parameterIndex,
                                                defaultValue);
        }

        public IPAddress ReadElementParameterAsIpAddress(string componentName, int elementKey, int parameterIndex,
                                                         IPAddress defaultValue) {
            return ReadElementParameterAsIpAddress(componentName, ConvertIntToString(elementKey), parameterIndex,
                                                   defaultValue);
        }

        #endregion

        #region ReadElementKey

        /// <summary>
        /// Records are indexed by position with no range check here, so index must lie within the
        /// section's records; a missing section or a null record gives an empty string.
        /// </summary>
        public string ReadElementKey(string componentName, int index) {
            var section = CzgFile.GetSection(componentName);
            if (section != null) {
                var record = section.Records[index];
                if (record != null)
                    return record.Key;
            }
            return String.Empty; // Если все проверки не прошли
        }

        #endregion

        #region GetRecordParametersCount

        public int GetRecordParametersCount(string componentName, string elementKey) {
            var section = CzgFile.GetSection(componentName);
            if (section == null) return 0;

            var record = section.GetRecord(elementKey);
            // Zero covers a missing section, a missing record and a record whose Parameters is
            // null.
            return record == null || record.Parameters == null ? 0 : record.Parameters.Count;
        }

        #endregion

        #region GetElementsResourcesCount

        public int GetElementsResourcesCount(string componentName) {
            // The null-conditional covers a document without SectionResource; that and a missing
            // section both give 0.
            SectionResource sectionResource = CzgFile.SectionResource?.GetSection(componentName);
            return sectionResource != null ? sectionResource.Count() : 0;
        }

        #endregion

        #region ReadResource

        /// <summary>
        /// Walks SectionResource, then the section, then the item for elementKey and subkey, then
        /// the named value; a missing step or an empty value returns defaultValue.
        /// </summary>
        public string ReadElementNamedParameterFromResource(string componentName, string elementKey, int subkey, string paramName, string defaultValue) {
            if (CzgFile.SectionResource != null) {
                var sectionResources = CzgFile.SectionResource.GetSection(componentName);
                if (sectionResources != null) {
                    var item = sectionResources.GetItem(elementKey, subkey);
                    if (item != null) {
                        var value = item.GetNamedParameter(paramName);
                        if (value.IsNotEmpty())
                            return value;
                    }
                }
            }
            return defaultValue;
        }

        public ProtectParameterExpression ReadElementNamedParameterFromResource(string componentName, string elementKey, int subkey, string paramName, ProtectParameterExpression defaultValue) {
            if (CzgFile.SectionResource != null) {
                var sectionResources = CzgFile.SectionResource.GetSection(componentName);
                if (sectionResources != null) {
                    var item = sectionResources.GetItem(elementKey, subkey);
                    if (item != null) {
                        var value = item.GetNamedParameter(paramName);
                        // Unlike the string overload, an empty but non-null value is returned here
                        // after the cast; only null falls back to defaultValue.
                        if (value != null)
                            return (ProtectParameterExpression)value;
                    }
                }
            }
            return defaultValue;
        }

        public string ReadElementNamedParameterFromResource(string componentName, int elementKey, int subkey, string paramName, string defaultValue) {
            return ReadElementNamedParameterFromResource(componentName, ConvertIntToString(elementKey), subkey, paramName, defaultValue);
        }

        public void ReadElementNamedParameterFromResource(string componentName, int elementKey, int subkey, string defaultValue, LangStringParameter parameter) {
            ReadElementNamedParameterFromResource(componentName, ConvertIntToString(elementKey), subkey, defaultValue, parameter);
        }

        public void ReadElementNamedParameterFromResource(string componentName, int elementKey, int subkey, string defaultValue, LZGLangStringParameter parameter) {
            ReadElementNamedParameterFromResource(componentName, ConvertIntToString(elementKey), subkey, defaultValue, parameter);
        }

        /// <summary>
        /// Reads a top-level named value from the resources rather than from a section; a present
        /// value goes to ToInt without a fallback, so an empty one does not use defaultValue.
        /// </summary>
        public int ReadNamedParameterFromResource(string paramName, int defaultValue) {
            if (CzgFile.SectionResource != null) {
                string value = CzgFile.SectionResource.GetNamedParameter(paramName);
                if (value != null)
                    return value.ToInt();
            }
            return defaultValue;
        }


        /// <summary>
        /// Looks up each language under the name of its CzgLangsMask member, such as "Ru", and
        /// passes the current language value as the default, so languages missing from the resource
        /// keep what they had; only Ru, En and Es are read.
        /// </summary>
        public void ReadElementNamedParameterFromResource(string componentName, string elementKey, int subkey, string defaultValue, LangStringParameter parameter) {
            parameter.Ru = ReadElementNamedParameterFromResource(componentName, elementKey, subkey, CzgLangsMask.Ru.ToString(), parameter.Ru);
            parameter.En = ReadElementNamedParameterFromResource(componentName, elementKey, subkey, CzgLangsMask.En.ToString(), parameter.En);
            parameter.Es = ReadElementNamedParameterFromResource(componentName, elementKey, subkey, CzgLangsMask.Es.ToString(), parameter.Es);
        }

        public void ReadElementNamedParameterFromResource(string componentName, string elementKey, int subkey, string defaultValue, LZGLangStringParameter parameter) {
            // Same per-language lookup, with the Ru_Param, En_Param and Es_Param members as
            // defaults; which overload runs depends on their type.
            parameter.Ru = ReadElementNamedParameterFromResource(componentName, elementKey, subkey, CzgLangsMask.Ru.ToString(), parameter.Ru_Param);
            parameter.En = ReadElementNamedParameterFromResource(componentName, elementKey, subkey, CzgLangsMask.En.ToString(), parameter.En_Param);
            parameter.Es = ReadElementNamedParameterFromResource(componentName, elementKey, subkey, CzgLangsMask.Es.ToString(), parameter.Es_Param);
        }

        /// <summary>
        /// Fills Ru, En and Es of an expression parameter the same way, with its *_Param members as
        /// defaults.
        /// </summary>
        public void ReadElementNamedParameterFromResource(string componentName, string elementKey, int subkey, LZGLangExpressionParameter parameter) {
            parameter.Ru = ReadElementNamedParameterFromResource(componentName, elementKey, subkey, CzgLangsMask.Ru.ToString(), parameter.Ru_Param);
            parameter.En = ReadElementNamedParameterFromResource(componentName, elementKey, subkey, CzgLangsMask.En.ToString(), parameter.En_Param);
            parameter.Es = ReadElementNamedParameterFromResource(componentName, elementKey, subkey, CzgLangsMask.Es.ToString(), parameter.Es_Param);
        }

        #endregion

        #region ReadDescription

        /// <summary>
        /// The description readers return an empty array or an empty string for any input; nothing
        /// is read from the document.
        /// </summary>
        public string[] ReadComponentDescription(string componentName) {
            return new string[0];
        }

        public string ReadComponentShortDescription(string componentName) {
            return string.Empty;
        }

        public string[] ReadElementDescription(string componentName, string elementKey) {
            return new string[0];
        }

        public string ReadElementShortDescription(string componentName, string elementKey) {
            return string.Empty;
        }

        #endregion

        public IETALSectionReader Section(string componentName) {
            // No existence check is made; a reader for a missing section returns defaults from its
            // reads.
            return new ETALSectionReader(this, componentName);
        }

        #region ReadNamedParameter
        /// <summary>
        /// Reads named values stored on the record itself, unlike the resource methods above; an
        /// empty value counts as missing and returns defaultValue.
        /// </summary>
        public string ReadElementNamedParameter(string componentName, string elementKey, string paramName, string defaultValue) {
            var section = CzgFile.GetSection(componentName);
            if (section != null) {
                var record = section.GetRecord(elementKey);
                if (record != null) {
                    string value = record.GetNamedParameter(paramName);
                    if (value.IsNotEmpty())
                        return value;
                }
            }
            return defaultValue; // Если все проверки не прошли
        }
        #endregion

        public void LoadResources(Stream stream) {
            // Delegates to the document, which owns the SectionResource that the resource reads
            // above depend on.
            CzgFile.LoadResources(stream);
        }

        public void LoadResources(string file) {
            CzgFile.LoadResources(file);
        }
        #endregion
    }
}
