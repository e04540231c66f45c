/*
 * Reads a line-based text format of bracketed section headers and key=value records into ordered,
 * name-indexed sections, and separately reads an XML resource file into a SectionResourceList.
 * Loading from a path opens a file stream. The stream overload first sniffs the encoding by
 * scanning early lines for an 'encoding = utf-8' directive and rewinds, then the TextReader
 * overload does the parsing. Each Load starts by clearing both the section list and the name
 * dictionary, which must stay in step since AddSection writes to both. EtalConverter supplies
 * string-to-number, bool and IP extension parsers that fall back to a caller-given default when
 * parsing fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using System.Globalization;
using Melrevio.CZGLib.Helpers;

namespace Melrevio.CZGLib.ETAL
{
	/// <summary>
	/// Extension parsers that use ETALFormatInfo.NumberFormat with NumberStyles.Number and return
	/// the given default on null or unparseable input instead of throwing.
	/// </summary>
	internal static class EtalConverter
	{
		public static int ToInt(this string strValue, int defaultValue = 0)
		{
			return (int)ToDouble(strValue, defaultValue);
		}
		/// <summary>
		/// Same double-then-cast path as ToInt, so any fractional part is dropped.
		/// </summary>
		public static uint ToUInt(this string strValue, uint defaultValue = 0)
		{
			return (uint)ToDouble(strValue, defaultValue);
		}
		public static long ToLong(this string strValue, long defaultValue = 0)
		{
			if (strValue != null)
			{
				long iValue;
				if (long.TryParse(strValue, NumberStyles.Number, ETALFormatInfo.NumberFormat, out iValue))
				{
					return iValue;
				}
			}
			return defaultValue;
		}
		public static ulong ToULong(this string strValue, ulong defaultValue = 0)
		{
			if (strValue != null)
			{
				ulong iValue;
				if (ulong.TryParse(strValue, NumberStyles.Number, ETALFormatInfo.NumberFormat, out iValue))
				{
					return iValue;
				}
			}
			return defaultValue;
		}
		public static double ToDouble(this string strValue, double defaultValue = 0)
		{
			if (strValue != null)
			{
				double dValue;
				if (double.TryParse(strValue, NumberStyles.Number, ETALFormatInfo.NumberFormat, out dValue))
				{
					return dValue;
				}
			}
			return defaultValue;
		}
		/// <summary>
		/// Only integer text counts: any nonzero number is true and "0" is false, while text such
		/// as "true" fails int.TryParse and yields the default.
		/// </summary>
		public static bool ToBool(this string strValue, bool defautValue)
		{
			if (strValue != null)
			{
				int value;
				if (int.TryParse(strValue, out value))
				{
					return value != 0;
				}
			}
			return defautValue;
		}
		/// <summary>
		/// Leading zeros are stripped from the text by RemoveLeadingZerosFromIpAddress before
		/// IPAddress.TryParse; if parsing still fails, the default is returned.
		/// </summary>
		public static System.Net.IPAddress ToIpAddress(this string strValue, System.Net.IPAddress defautValue)
		{
			if (strValue != null)
			{
				System.Net.IPAddress value;
				if (System.Net.IPAddress.TryParse(strValue.RemoveLeadingZerosFromIpAddress(), out value))
				{
					return value;
				}
			}
			return defautValue;
		}
	}

    /// <summary>
    /// Представляет документ ЭТАЛ.
    /// </summary>
    public class ETALDocument
    {
        #region Fields
        /// <summary>
        /// Ordered list behind Sections, kept in load order; _sectionsWithName indexes the same
        /// objects by exact, case-sensitive name.
        /// </summary>
        private readonly List<ETALSection> _sections;
        private readonly Dictionary<string, ETALSection> _sectionsWithName;
        #endregion
        #region Properties
        /// <summary>
        /// Read-only view over _sections, created once in the constructor, so it reflects later
        /// loads and removals without being rebuilt.
        /// </summary>
        public ReadOnlyCollection<ETALSection> Sections { get; private set; }
        public SectionResourceList SectionResource { get; private set; }
        #endregion
        #region Constructors
        public ETALDocument()
        {
            this._sections = new List<ETALSection>();
            this.Sections = this._sections.AsReadOnly();
            this._sectionsWithName = new Dictionary<string, ETALSection>();
        }
        /// <summary>
        /// Создаёт экземпляр и выполняет загрузку документа
        /// </summary>
        /// <param name="filePath">Путь к загружаемому файлу</param>
        /// <param name="removeEmptySections">Удалить пустые секции</param>
        public ETALDocument(string filePath, bool removeEmptySections = false)
            : this()
        {
            this.Load(filePath);
            // Runs after Load, so it drops sections that ended with no key=value records, even if
            // they collected raw comment lines.
            if (removeEmptySections)
                this._sections.RemoveAll(section => section.Records.Count == 0);
        }
		/// <summary>
		/// Создает экземпляр и выполняет загрузку документа
		/// </summary>
		/// <param name="stream"></param>
		public ETALDocument(Stream stream)
			: this()
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			this.Load(stream);
		}
        #endregion
        #region Methods
        #region CreateETALDocument
        private void Clear()
        {
            this._sections.Clear();
            this._sectionsWithName.Clear();
        }
        /// <summary>
        /// Creates a section and registers it in both the list and the dictionary; a repeated name
        /// within one document throws ArgumentException, which aborts the Load under way.
        /// </summary>
        private ETALSection AddSection(string sectionName)
        {
            if (string.IsNullOrEmpty(sectionName))
                throw new ArgumentNullException("sectionName");
            if (this._sectionsWithName.ContainsKey(sectionName))
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "Section [{0}]already exists.", sectionName), "sectionName");
            var section = new ETALSection(sectionName);
            this._sections.Add(section);
            this._sectionsWithName.Add(sectionName, section);
            return section;
        }
        public void Load(string czgFilePath)
        {
            using (var fileStream = new FileStream(czgFilePath, FileMode.Open, FileAccess.Read))
            {
                this.Load(fileStream);
                fileStream.Close();
            }
        }
        public void Load(Stream stream)
        {
			// Define encoding of file content
        	var encoding = GetEncoding(stream);
            // The reader starts at the beginning only because GetEncoding seeks back; disposing
            // the reader also disposes the underlying stream.
            using (var reader = new StreamReader(stream, encoding))
            {
                this.Load(reader);
                reader.Close();
            }
        }
		/// <summary>
		/// Scans raw bytes one at a time, decodes each with the default ETALFormatInfo.Encoding,
		/// and tests every completed line. It stops at the first line matching 'encoding = utf-8'
		/// (any case, optional # comment) and returns UTF-8. It also stops at the second section
		/// header, so the directive is honoured only before the second section; otherwise the
		/// default encoding is returned.
		/// </summary>
		private static Encoding GetEncoding(Stream stream)
		{
			var encoding = ETALFormatInfo.Encoding;
			// Needs a stream that reports Length; the count bounds the loop and is reduced by each
			// byte read.
			var streamLen = (int)stream.Length;
			var tmpStr = string.Empty;
			var byteArr = new byte[1];
			var isSectionFound = false;
			while (streamLen > 0)
			{
				var readBytes = stream.Read(byteArr, 0, 1);
				if (readBytes == 0)
				{
					break;
				}
				tmpStr += encoding.GetString(byteArr);
				if (tmpStr.Contains("\n"))
				{
					// CR is removed too, so Windows line endings do not defeat the end-anchored
					// encoding regex below.
					tmpStr = tmpStr.Replace("\n", string.Empty).Replace("\r", string.Empty);
					if (Regex.Match(tmpStr, @"^\s*\[\w+\]", RegexOptions.IgnoreCase).Success)
					{
						// The first header is passed over; reaching a second one ends the scan.
						if (!isSectionFound)
							isSectionFound = true;
						else break;
					}
					if (Regex.Match(tmpStr,
					                @"^\s*encoding\s*=\s*utf-8\s*(?:#.*)?$", RegexOptions.IgnoreCase).Success)
					{
						encoding = new UTF8Encoding();
						break;
					}
					tmpStr = string.Empty;
				}
				streamLen -= readBytes;
			}
			// Rewinds so the reader created next parses the content from its first byte.
			if (stream.CanSeek)
				stream.Seek(0, SeekOrigin.Begin);
			return encoding;
		}
    	/// <summary>
    	/// Parses line by line: blank lines are skipped, anything from the first '#' is cut off,
    	/// key=value lines become ETALElement records of the current section, and '[Name]' lines
    	/// open a new section. The key=value test runs first, so inside a section a line holding
    	/// '=' is a record even if it starts with '['. Lines before the first section, or after a
    	/// header with an empty name, are not stored as records.
    	/// </summary>
    	public void Load(TextReader textReader)
        {
            this.Clear();
            // Matches an opening '[' after optional whitespace up to the last ']' on the line; any
            // text after that ']' is ignored.
            var regexRemark = new Regex(@"^\s*\[(?<SectionName>.*)\]");

            // Splits at the first '=': Key cannot contain '=', and Params takes the rest of the
            // line.
            var regexParams = new Regex(@"^(?<Key>[^=]*)=(?<Params>.*)$");

            ETALSection currentSection = null;
            string line;
            while ((line = textReader.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                    continue;
               	var lineData = line;
                // Cuts trailing comments, e.g. 'Umax = 5; 7 # note' becomes 'Umax = 5; 7 '; a '#'
                // inside a value is cut as well.
                int indxEndl = lineData.IndexOf("#", 0, StringComparison.Ordinal);
                if (indxEndl >= 0)
                    lineData = lineData.Remove(indxEndl);
                Match matchRemark;
                Match matchParams;
                if ((matchParams = regexParams.Match(lineData)).Success && currentSection != null)
                {
                    var record = new ETALElement(matchParams.Groups["Key"].Value.Trim());
                    // Parameters are split on ';' and trimmed, so 'Umax = 5; 7 ' gives key 'Umax'
                    // with parameters '5' and '7'; an empty right side gives one empty parameter.
                    record.Parameters.AddRange(matchParams.Groups["Params"].Value.Split(';').Select(str => str.Trim()));
                    currentSection.AddRecord(record);
                }
                else if((matchRemark = regexRemark.Match(lineData)).Success)
                {
                    var sectionName = matchRemark.Groups["SectionName"].Value.Trim();
                    // An empty name such as '[ ]' clears the current section, so records that
                    // follow are discarded until the next valid header.
                    currentSection = !string.IsNullOrEmpty(sectionName) ? this.AddSection(sectionName) : null;
                }
                // Raw data keeps the untrimmed original line, comment included, and also receives
                // the header line itself, since currentSection was just set.
                if (currentSection != null)
                {
                    currentSection.AddRawData(line);
                }
            }         
        }
        #endregion
        #region CreateResourcesList
        /// <summary>
        /// Resource files are always read as UTF-8, unlike Load, which sniffs the encoding.
        /// </summary>
        public void LoadResources(Stream stream)
        {
            using (var textReader = new StreamReader(stream, new UTF8Encoding()))
            {
                this.LoadResources(textReader);
            }
        }
        public void LoadResources(string rsxFilePath)
        {
            using (var stream = new FileStream(rsxFilePath, FileMode.Open, FileAccess.Read))
            {
                this.LoadResources(stream);
            }
        }
        /// <summary>
        /// Replaces SectionResource with a fresh list on each call. The XML root's attributes
        /// become document-wide named parameters, each Section element with a Name becomes a
        /// SectionResource, and each Item becomes an entry keyed by Key and the integer SubkeyRu.
        /// Items that lack either attribute or have a non-integer SubkeyRu are skipped, and every
        /// other item attribute becomes a named parameter. Repeated sections or key/subkey pairs
        /// merge into one entry, with later attribute values overwriting earlier ones.
        /// </summary>
        private void LoadResources(TextReader textReader)
        {
            this.SectionResource = new SectionResourceList();
            var doc = System.Xml.Linq.XDocument.Load(textReader);

            var node = doc.Root;

			foreach (var parameter in doc.Root.Attributes())
			{
				this.SectionResource.SetNamedParameter(parameter.Name.ToString(), parameter.Value);
			}

			foreach (var section in node.Elements("Section"))
			{
				var nameAtr = section.Attribute("Name");
				if (nameAtr == null) continue;

                var sectionResource = this.SectionResource.SetSection(nameAtr.Value);
				foreach (var item in section.Elements("Item"))
				{
					var keyAtr = item.Attribute("Key");
					var subkeyAtr = item.Attribute("SubkeyRu");
					if (keyAtr == null || subkeyAtr == null) continue;
					int subkey = 0;
					if (!int.TryParse(subkeyAtr.Value, out subkey))
					{
						continue;
					}
					var itemResource = sectionResource.SetItem(keyAtr.Value, subkey);

					var listParamAtr = item.Attributes().Where(
						x => x != keyAtr && x != subkeyAtr);
					foreach (var attr in listParamAtr)
					{
						itemResource.SetNamedParameter(attr.Name.ToString(), attr.Value);
					}
				}
            }
        }
        #endregion
        public bool SectionExists(string sectionName)
        {
            return this._sectionsWithName.ContainsKey(sectionName);
        }

        /// <summary>
        /// Returns null rather than throwing when the name is unknown; lookup is exact and
        /// case-sensitive.
        /// </summary>
        public ETALSection GetSection(string sectionName)
        {
            return this._sectionsWithName.ContainsKey(sectionName)
                       ? this._sectionsWithName[sectionName]
                       : null;
        }
        #endregion
    }
}
