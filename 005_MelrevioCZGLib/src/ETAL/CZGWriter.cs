/*
 * Builds a CZG text document in memory and writes it to a file, a stream, a text writer or an
 * entry inside an ARH archive; a separate XML resource document is written from its own list.
 * Callers fill the nested SectionList through the Write and Set methods: each call names a
 * section, which is created on first use, and writes into that section's current part, whose
 * records are created per key on demand. Save walks the version template's placeholders in order.
 * It regenerates a section when its placeholder is marked Loaded or when there is no source
 * document, and otherwise copies the source document's raw lines. Sections the template does not
 * place, and source sections matching the retaining patterns, are written after that. Resource
 * values are collected in a SectionResourceList and serialized only by SaveResources.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.ETAL
{
    internal class CZGWriter : IETALWriter
    {
        #region Fields

        /// <summary>
        /// Template for the requested CZG version; Save reads placeholder order, section levels,
        /// owner types, descriptions and part order from it.
        /// </summary>
        private readonly CzgFileTemplate _czgFileTemplate;
        /// <summary>
        /// Optional previously loaded document. When it is set, template placeholders not marked
        /// Loaded are copied from its raw lines instead of being regenerated.
        /// </summary>
        private readonly ETALDocument _sourceCzgFile;

        /// <summary>
        /// Sections written through this writer. Its indexer creates a section on first access, so
        /// read-only paths check SectionNames first.
        /// </summary>
        private readonly SectionList _sectionList = new SectionList();
        /// <summary>
        /// Values for the XML resource output, kept apart from the CZG sections and used only by
        /// SaveResources.
        /// </summary>
        private readonly SectionResourceList _resourcesList = new SectionResourceList();

        /// <summary>
        /// Encoding used when Save wraps a stream; it falls back to ETALFormatInfo.Encoding when
        /// the constructor receives null.
        /// </summary>
        private Encoding Encoding;

        #endregion

        #region .Ctor

        public CZGWriter(CZGVersion czgVersion, ETALDocument srcCzgFile = null, Encoding encoding = null)
        {
            this._czgFileTemplate = new CzgFileTemplate(czgVersion);
            this._sourceCzgFile = srcCzgFile;
            this.Encoding = encoding ?? ETALFormatInfo.Encoding;
        }

        #endregion

        #region Util Methods

        /// <summary>
        /// Turns integer element keys and values into invariant-culture strings, so the text does
        /// not depend on the current culture.
        /// </summary>
        private static string ConvertIntToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Looks a section up without the side effect of the SectionList indexer, which would add
        /// an empty section for an unknown name. An unknown name returns null.
        /// </summary>
        private Section GetSection(string sectionName)
        {
            return _sectionList.SectionNames.Contains(sectionName) ? _sectionList[sectionName] : null;
        }
        #endregion

        #region IETALWriter

        public string FileName { get; private set; }

        #region Save

        /// <summary>
        /// Records the target name, creates any missing parent directory, then writes through the
        /// Stream overload. FileMode.Create replaces an existing file.
        /// </summary>
        public void Save(string fileName, bool isFullFormat = true)
        {
            this.FileName = fileName;

            var filePath = Path.GetDirectoryName(fileName);
            // A bare file name has an empty directory part, so directory creation is skipped and
            // the file lands in the current directory.
            if (!string.IsNullOrEmpty(filePath) && !Directory.Exists(filePath)) Directory.CreateDirectory(filePath);

            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                this.Save(stream, isFullFormat);
            }
        }

        #region Arh

        /// <summary>
        /// Reads the version of an existing archive at that path and keeps it. When the reader
        /// reports ArhVersion.None, V1000 is used instead.
        /// </summary>
        public void SaveAsArh(string arhFileName, string czgFileName)
        {
            var version = ArhFile.GetArhVersion(arhFileName);
            if (version == ArhVersion.None) version = ArhVersion.V1000;
            this.SaveAsArh(arhFileName, czgFileName, version);
        }

        /// <summary>
        /// Opens the archive at arhFileName, sets the requested version, writes the CZG text into
        /// the entry czgFileName, and saves the archive back to the same path. FileName is set to
        /// the archive path, not to the entry name.
        /// </summary>
        public void SaveAsArh(string arhFileName, string czgFileName, ArhVersion arhVersion, bool isFullCzgFormat = true)
        {
            if (arhFileName == null) throw new ArgumentNullException("arhFileName");
            if (czgFileName == null) throw new ArgumentNullException("czgFileName");
            this.FileName = arhFileName;

            var filePath = Path.GetDirectoryName(arhFileName);
            if (!string.IsNullOrEmpty(filePath) && !Directory.Exists(filePath)) Directory.CreateDirectory(filePath);

            using (var arcFile = new ArhFile(FileName, ArhVersion.None))
            {
                arcFile.ArhVersion = arhVersion;
                // The entry stream is disposed before arcFile.Save, so the entry is fully written
                // by the time the archive is saved.
                using (var stream = arcFile.OpenFile(czgFileName, FileMode.Create, FileAccess.Write))
                {
                    this.Save(stream, isFullCzgFormat);
                }
                arcFile.Save(arhFileName);
            }
        }

        /// <summary>
        /// Follows the same archive steps as SaveAsArh, but the entry receives the XML resource
        /// document produced by SaveResources.
        /// </summary>
        public void SaveResourcesToArh(string arhFileName, string rsxFileName, ArhVersion arhVersion)
        {
            if (arhFileName == null) throw new ArgumentNullException("arhFileName");
            if (rsxFileName == null) throw new ArgumentNullException("rsxFileName");
            this.FileName = arhFileName;

            var filePath = Path.GetDirectoryName(arhFileName);
            if (!string.IsNullOrEmpty(filePath) && !Directory.Exists(filePath)) Directory.CreateDirectory(filePath);

            using (var arcFile = new ArhFile(FileName, ArhVersion.None))
            {
                arcFile.ArhVersion = arhVersion;
                using (var stream = arcFile.OpenFile(rsxFileName, FileMode.Create, FileAccess.Write))
                {
                    this.SaveResources(stream);
                }
                arcFile.Save(arhFileName);
            }
        }

        #endregion

        /// <summary>
        /// Writes the XML resource document to a plain file. Unlike Save, it does not create a
        /// missing directory and does not change FileName.
        /// </summary>
        public void SaveFileResources(string rsxFileName)
        {
            // FileMode.Create truncates an existing file. A missing file is created.
            using (var stream = new FileStream(rsxFileName, FileMode.Create, FileAccess.Write))
            {
                this.SaveResources(stream);
            }
        }

        /// <summary>
        /// The StreamWriter is disposed at the end, so the caller's stream is closed after the call
        /// as well.
        /// </summary>
        public void Save(Stream stream, bool isFullFormat = true)
        {
            using (var writer = new StreamWriter(stream, this.Encoding))
            {
                this.Save(writer, isFullFormat);
            }
        }

        /// <summary>
        /// Writes the whole CZG text. Each template placeholder produces one StringBuilder chunk,
        /// which is written to the writer before the next placeholder is handled. With isFullFormat
        /// false, description comments, column header rows, padding and blank separator lines are
        /// all left out.
        /// </summary>
        public void Save(TextWriter writer, bool isFullFormat = true)
        {
            // Section types of placeholders at Section level. The raw-copy path uses them to tell
            // where a run of subsections ends in the source document.
            var allKnownSectionNames = this._czgFileTemplate.CzgFileStucture.Cast<CzgFilePlaceholder>()
                .Where(pholder => this._czgFileTemplate.GetSectionLevel(pholder.SectionType) == CzgFileSectionLevelType.Section)
                .Select(pholder => pholder.SectionType).ToList();

            // Owner section types of the Subsection placeholders. A raw-copy scan stops when it
            // meets one of these names.
            var allKnownSubSectionNames = this._czgFileTemplate.CzgFileStucture.Cast<CzgFilePlaceholder>()
                .Where(pholder => this._czgFileTemplate.GetSectionLevel(pholder.SectionType) == CzgFileSectionLevelType.Subsection)
                .Select(pholder => this._czgFileTemplate.GetOwnerSectionType(pholder.SectionType)).ToList();

            // Sections the template does not place follow, in the order they were written.
            var placedTypes = this._czgFileTemplate.CzgFileStucture.Select(pholder => pholder.SectionType).ToList();
            foreach (var fileNode in this._czgFileTemplate.CzgFileStucture.Concat(this._sectionList
                .Where(section => !placedTypes.Contains(section.SectionType)).Select(section => new CzgFilePlaceholder { SectionType = section.Name, Loaded = true })))
            {
                var stringBuilder = new StringBuilder();

                var sectionType = fileNode.SectionType;

                // Regenerate from _sectionList when the template marks the placeholder Loaded or
                // when there is nothing to copy from. Otherwise the else branch copies the source
                // text.
                if (fileNode.Loaded || this._sourceCzgFile == null)
                {
                    var sectionNamestToSave = new List<string>();
                    // A Section placeholder writes the section of that exact name. A Subsection
                    // placeholder writes every collected section whose SectionType equals the
                    // placeholder, in the order the sections were created. A type the template
                    // gives neither level leaves the list empty, so nothing is written for it.
                    if (this._czgFileTemplate.GetSectionLevel(sectionType) == CzgFileSectionLevelType.Section)
                    {
                        sectionNamestToSave.Add(sectionType);
                    }
                    else if (this._czgFileTemplate.GetSectionLevel(sectionType) == CzgFileSectionLevelType.Subsection)
                    {
                        sectionNamestToSave.AddRange(_sectionList.Where(section => String.CompareOrdinal(section.SectionType, sectionType) == 0)
                            .Select(section => section.Name));
                    }
                    foreach (var sectionName in sectionNamestToSave)
                    {
                        // Checking SectionNames first stops a placeholder with no written data
                        // from creating an empty section. Such a placeholder still gets its [name]
                        // header and its template description, but no records.
                        var section = this._sectionList.SectionNames.Contains(sectionName) ? this._sectionList[sectionName] : null;

                        stringBuilder.AppendFormat("[{0}]", sectionName);
                        if (section != null && !string.IsNullOrEmpty(section.ShortDescription))
                            stringBuilder.AppendFormat("   {0} {1}", "#", section.ShortDescription);
                        stringBuilder.AppendLine();
                        //секция Desc
                        var sectionDescription = this._czgFileTemplate.GetSectionDescription(sectionType);
                        // Template description text is written line by line, each line prefixed
                        // with '#', and only in full format.
                        if (!string.IsNullOrEmpty(sectionDescription) & isFullFormat)
                        {
                            using (var reader = new StringReader(sectionDescription))
                            {
                                string descLine;
                                while ((descLine = reader.ReadLine()) != null)
                                    stringBuilder.AppendLine("#" + descLine);
                            }
                        }

                        if (section != null)
                        {
                            //список part-ов
                            var sectionParts = new List<SectionPart>();

                            //порядок перечисления part-ов согласно шаблону
                            var sectionStructure = this._czgFileTemplate.GetSectionStructure(sectionType);
                            if (sectionStructure != null)
                            {
                                // With a template structure, parts are written in template order,
                                // and only parts whose names appear in it. For each name the last
                                // part of that name is used. Parts with names the template does
                                // not list are not written in this branch.
                                foreach (var sectionPartHolder in sectionStructure)
                                {
                                    var sectionPart = section.Parts
                                        .Where(sp => String.CompareOrdinal(sp.Name, sectionPartHolder.SectionPartName) == 0).LastOrDefault();
                                    if (sectionPart != null)
                                        sectionParts.Add(sectionPart);
                                }
                            }
                            else
                            {
                                // Without a structure a named part is still written once, the last
                                // one of that name as above (a later save step rewrites a part an
                                // earlier one wrote, e.g. Soft's ThresholdTrigger at 4.5.1.1).
                                sectionParts.AddRange(section.Parts.Where((sp, index) => string.IsNullOrEmpty(sp.Name) ||
                                    !section.Parts.Skip(index + 1).Any(later => String.CompareOrdinal(later.Name, sp.Name) == 0)));
                            }

                            //запись part-ов
                            foreach (var sectionPart in sectionParts)
                            {
                                var sectionPartName = sectionPart.Name;

                                var sectionPartDescription = this._czgFileTemplate.GetSectionPartDescription(sectionType, sectionPartName);
                                //записать Desk part-а
                                if (!string.IsNullOrEmpty(sectionPartDescription) & isFullFormat)
                                {
                                    using (var reader = new StringReader(sectionPartDescription))
                                    {
                                        string descLine;
                                        while ((descLine = reader.ReadLine()) != null)
                                            stringBuilder.AppendLine("#" + descLine);
                                    }
                                }

                                //записать part
                                var maxParamCount = sectionPart.MaxParameterCount;

                                var paramFieldFormats = new string[maxParamCount];
                                var paramFieldLenghts = new int[maxParamCount];
                                for (int i = 0; i < maxParamCount; i++)
                                {
                                    // In compact format every column uses "{0}" with width 0, so
                                    // values are written without padding.
                                    paramFieldFormats[i] = isFullFormat ? sectionPart.GetParameterFormat(i) : "{0}";
                                    paramFieldLenghts[i] = isFullFormat ? sectionPart.GetParameterFieldLength(i) : 0;
                                }

                                //Описание part-а
                                if (isFullFormat)
                                {
                                    // Full format adds a '#' row that numbers the parameter
                                    // columns. For width 5 at index 2, "2" is padded right to
                                    // (5+1)/2=3 characters and then right-aligned in a field of 6,
                                    // followed by one space.
                                    stringBuilder.AppendFormat("{0,-" + (sectionPart.GetKeyFieldLength() + 1) + "}", "#");
                                    for (int i = 0; i < maxParamCount; i++)
                                    {
                                        stringBuilder.AppendFormat("{0," + (paramFieldLenghts[i] + 1) + "} ",
                                            i.ToString(CultureInfo.InvariantCulture).
                                            PadRight((paramFieldLenghts[i] + i.ToString(CultureInfo.InvariantCulture).Length) / 2));
                                    }
                                    stringBuilder.AppendLine();
                                }

                                //записать данные
                                var keyRecordFormat = sectionPart.GetKeyFormat() + "=";

                                foreach (var key in sectionPart.Keys)
                                {
                                    var element = sectionPart[key];

                                    stringBuilder.AppendFormat(keyRecordFormat, key);

                                    // Positional parameters get a leading space and their column
                                    // format, then named parameters follow as " name:value", all
                                    // joined by ';'. For example, values "5" and "abc" in columns
                                    // of width 1 and 3 give " 5; abc". Newlines are replaced by
                                    // spaces so each record stays on one line.
                                    stringBuilder.Append(String.Join(";", element
                                        .Parameters.Select((param, index) => String.Format(CultureInfo.InvariantCulture, " " + paramFieldFormats[index], param))
                                        .Concat(element.NamedParameters.Select(x => String.Format(CultureInfo.InvariantCulture, " {0}:{1}", x.Key, x.Value)))
                                                        ).Replace(Environment.NewLine, " "));

                                    // A record's short description is appended after a '#' on the
                                    // same line as the record.
                                    if (element.ShortDescription.IsNotEmpty())
                                    {
                                        stringBuilder.AppendFormat("   {0} {1}", "#", element.ShortDescription);
                                    }
                                    stringBuilder.AppendLine();
                                }
                            }
                        }
                        // In full format each written section ends with a blank line.
                        if (isFullFormat) stringBuilder.AppendLine();
                    }
                }
                //если файл загружался и секция не трогалась - записать как есть из исходного файла
                else
                {
                    // Copies source text unchanged: the section of the same name for a Section
                    // placeholder, or a run of sections after the owner section for a Subsection
                    // placeholder.
                    var sectionToSave = new List<ETALSection>();
                    if (this._czgFileTemplate.GetSectionLevel(sectionType) == CzgFileSectionLevelType.Section)
                    {
                        var section = _sourceCzgFile.GetSection(fileNode.SectionType);
                        if (section != null) sectionToSave.Add(section);
                    }
                    else if (this._czgFileTemplate.GetSectionLevel(sectionType) == CzgFileSectionLevelType.Subsection)
                    {
                        var ownerSection = _sourceCzgFile.GetSection(_czgFileTemplate.GetOwnerSectionType(sectionType));
                        if (ownerSection != null)
                        {
                            // Scans forward from the owner section. Sections with known section
                            // names are skipped. The first section with an unknown name starts the
                            // run. Meeting the name of an owner of subsections first ends the
                            // scan, and then nothing is copied.
                            int beginIndex = -1;
                            var ownerSectionIndex = _sourceCzgFile.Sections.IndexOf(ownerSection);
                            for (int i = ownerSectionIndex + 1; i < _sourceCzgFile.Sections.Count; i++)
                            {
                                var fileSection = _sourceCzgFile.Sections[i];
                                if (!allKnownSectionNames.Contains(fileSection.Name))
                                {
                                    beginIndex = i;
                                    break;
                                }
                                if (allKnownSubSectionNames.Contains(fileSection.Name))
                                {
                                    break;
                                }
                            }
                            if (beginIndex != -1)
                            {
                                // The run takes consecutive source sections until one with a known
                                // section name appears.
                                for (int i = beginIndex; i < _sourceCzgFile.Sections.Count; i++)
                                {
                                    var fileSection = _sourceCzgFile.Sections[i];
                                    if (!allKnownSectionNames.Contains(fileSection.Name))
                                    {
                                        sectionToSave.Add(fileSection);
                                    }
                                    else break;
                                }
                            }
                        }
                    }
                    else throw new InvalidOperationException();

                    if (sectionToSave.Count > 0) stringBuilder.Remove(0, stringBuilder.Length); //очистить Description секции
                    // Each copied section is written as its original lines followed by one blank
                    // line.
                    foreach (var section in sectionToSave)
                    {
                        foreach (var line in section.RawData) stringBuilder.AppendLine(line);
                        stringBuilder.AppendLine();
                    }
                }
                writer.Write(stringBuilder.ToString());                
            }

            // After the template-driven output, source sections whose names match any retaining
            // pattern are appended verbatim, each followed by a blank line, whether or not they
            // were written above.
            if (this._sourceCzgFile != null)
            {
                IEnumerable<ETALSection> sectionsToSave = this._sourceCzgFile.Sections
                    .Where(section => _czgFileTemplate.RetainingUnkownSectionNamePatterns
                                          .Any((Regex namePattern) => namePattern.IsMatch(section.Name)));
                foreach (var section in sectionsToSave)
                {
                    section.RawData.Each(writer.WriteLine);
                    writer.WriteLine();
                }
            }
        }

        /// <summary>
        /// new UTF8Encoding() writes no byte order mark. The writer and the caller's stream are
        /// closed once the document is saved.
        /// </summary>
        public void SaveResources(Stream stream)
        {
            using (var writer = new StreamWriter(stream, new UTF8Encoding()))
            {
                this.SaveResources(writer);
            }
        }

        /// <summary>
        /// Builds the resource XML: the root carries the list's named parameters as attributes,
        /// each section becomes a Section element with a Name attribute, and each item becomes an
        /// Item element with Key, SubkeyRu and its own named parameters as attributes.
        /// </summary>
        public void SaveResources(TextWriter writer)
        {
            var xDoc = new XDocument();
            xDoc.Declaration = new XDeclaration("1.0", "UTF-8", null);

            var configResourcesElement = new XElement("config_resourses");
            xDoc.Add(configResourcesElement);

            foreach (var namedParameter in _resourcesList.NamedParameters)
                configResourcesElement.SetAttributeValue(namedParameter.Key, (namedParameter.Value ?? ""));

            foreach (var resourceSection in _resourcesList)
            {
                var sectionElement = new XElement("Section");
                configResourcesElement.Add(sectionElement);
                sectionElement.SetAttributeValue("Name", resourceSection.Name);
                foreach (var item in resourceSection)
                {
                    var itemElement = new XElement("Item");
                    sectionElement.Add(itemElement);
                    itemElement.SetAttributeValue("Key", item.Key);
                    itemElement.SetAttributeValue("SubkeyRu", item.Subkey);
                    foreach (var namedParameter in item.NamedParameters)
                    {
                        itemElement.SetAttributeValue(namedParameter.Key, (namedParameter.Value ?? ""));
                    }
                }
            }

            xDoc.Save(writer);
        }

        #endregion

        /// <summary>
        /// Plain dump of one section: the header and every part's records, without padding,
        /// descriptions or template ordering. An unknown name returns an empty string and does not
        /// create a section.
        /// </summary>
        public string GetSectionAsString(string sectionName)
        {
            var section = this._sectionList.SectionNames.Contains(sectionName) ? this._sectionList[sectionName] : null;
            if (section == null) return string.Empty;

            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("[" + sectionName + "]");
            foreach (var sectionPart in section.Parts)
                stringBuilder.Append(this.GetSectionPartAsString(sectionName, sectionPart));

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Selects the first part with that name. Save, by contrast, writes the last one. A missing
        /// section or part gives an empty string.
        /// </summary>
        public string GetSectionPartAsString(string sectionName, string partName)
        {
            if (!this._sectionList.SectionNames.Contains(sectionName)) return string.Empty;
            var section = this._sectionList[sectionName];

            var sectionPart = section.Parts.Where(item => item.Name == partName).FirstOrDefault();
            if (sectionPart == null) return string.Empty;

            return GetSectionPartAsString(sectionName, sectionPart);
        }

        /// <summary>
        /// Writes each record as "key=" followed by its raw parameters and its named parameters as
        /// "name:value", joined by ';' without padding. The key comes from the part's own key list,
        /// so GetRecord finds an existing record here.
        /// </summary>
        public string GetSectionPartAsString(string sectionName, SectionPart sectionPart)
        {
            if (sectionPart == null) throw new ArgumentNullException("sectionPart");
            if (!this._sectionList.SectionNames.Contains(sectionName)) return string.Empty;

            var stringBuilder = new StringBuilder();
            foreach (var itemKey in sectionPart.Keys)
            {
                var item = sectionPart.GetRecord(itemKey);

                stringBuilder.AppendFormat("{0}=", itemKey);

                stringBuilder.Append(String.Join(";", item.Parameters
                                .Concat(item.NamedParameters.Select(x => String.Format(CultureInfo.InvariantCulture, "{0}:{1}", x.Key, x.Value)))
                                                        ).Replace(Environment.NewLine, " "));
                stringBuilder.AppendLine();
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// The parameterless ToString gives the compact form with no comments or padding.
        /// </summary>
        public override string ToString()
        {
            return this.ToString(false);
        }

        public string ToString(bool isFullFormat)
        {
            // Save closes the MemoryStream along with its writer. MemoryStream.ToArray still works
            // after the stream is closed, so the bytes can be decoded afterwards.
            using (var stream = new MemoryStream())
            {
                this.Save(stream, isFullFormat);
                return new ETALEncoding().GetString(stream.ToArray());
            }
        }

        #region WriteValue

        /// <summary>
        /// Starts a new part in the named section, creating the section if needed. If the current
        /// part has no records, it is reused and only renamed.
        /// </summary>
        public void NewComponentPart(string componentName)
        {
            this._sectionList[componentName].NewPart();
        }

        public void NewComponentPart(string componentName, string componentPartName)
        {
            this._sectionList[componentName].NewPart(componentPartName);
        }

        /// <summary>
        /// Stores a value at a positional index of the record under elementKey in the current part.
        /// Both the section and the record are created on demand. '#' and ';' become '_' because
        /// Save uses '#' to start comments and ';' to separate parameters. The result is then
        /// passed through ETALEncoding.GetStringWithoutControlSymbols.
        /// </summary>
        public void WriteElementParameter(string componentName, string elementKey, int parameterIndex, string paramValue)
        {
            this._sectionList[componentName].CurrentPart[elementKey][parameterIndex] =
                ETALEncoding.GetStringWithoutControlSymbols(paramValue.Maybe(x => x.Replace('#', '_').Replace(';', '_')));
        }

        /// <summary>
        /// Booleans are stored as "1" or "0".
        /// </summary>
        public void WriteElementParameter(string componentName, string elementKey, int parameterIndex, bool boolParamValue)
        {
            this.WriteElementParameter(componentName, elementKey, parameterIndex, boolParamValue ? "1" : "0");
        }

        public void WriteElementParameter(string componentName, string elementKey, int parameterIndex, int intParamValue)
        {
            this.WriteElementParameter(componentName, elementKey, parameterIndex, intParamValue.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteElementParameter(string componentName, string elementKey, int parameterIndex, long longParamValue)
        {
            this.WriteElementParameter(componentName, elementKey, parameterIndex, longParamValue.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteElementParameter(string componentName, string elementKey, int parameterIndex, uint uintParamValue)
        {
            this.WriteElementParameter(componentName, elementKey, parameterIndex, uintParamValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Doubles are written with four decimals by default, for example 2.5 becomes "2.5000".
        /// </summary>
        public void WriteElementParameter(string componentName, string elementKey, int parameterIndex, double doubleParamValue)
        {
            this.WriteElementParameter(componentName, elementKey, parameterIndex, doubleParamValue, 4);
        }

        public void WriteElementParameter(string componentName, string elementKey, int parameterIndex, double paramValue, int precision)
        {
            // A negative precision is rejected before any format string is built.
            if (precision < 0) throw new ArgumentOutOfRangeException("precision");
            // "F" plus the precision gives fixed-point text in the invariant culture, for example
            // precision 2 turns 3.14159 into "3.14".
            var stringValue = paramValue.ToString("F" + precision, CultureInfo.InvariantCulture)
                                        .Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0], '.');
            this.WriteElementParameter(componentName, elementKey, parameterIndex, stringValue);
        }

        /// <summary>
        /// Stores the object's ToString text. A null value throws NullReferenceException before
        /// anything is stored.
        /// </summary>
        public void WriteElementParameter(string componentName, string elementKey, int parameterIndex, object objectParamValue)
        {
            this.WriteElementParameter(componentName, elementKey, parameterIndex, objectParamValue.ToString());
        }

        /// <summary>
        /// The int-key overloads turn the key into invariant text and call the matching string-key
        /// overload, so the value is stored and sanitized the same way.
        /// </summary>
        public void WriteElementParameter(string componentName, int elementKey, int parameterIndex, string strValue)
        {
            this.WriteElementParameter(componentName, ConvertIntToString(elementKey), parameterIndex, strValue);
        }

        public void WriteElementParameter(string componentName, int elementKey, int parameterIndex, bool boolParamValue)
        {
            this.WriteElementParameter(componentName, ConvertIntToString(elementKey), parameterIndex, boolParamValue);
        }

        public void WriteElementParameter(string componentName, int elementKey, int parameterIndex, int intParamValue)
        {
            this.WriteElementParameter(componentName, ConvertIntToString(elementKey), parameterIndex, intParamValue);
        }

        public void WriteElementParameter(string componentName, int elementKey, int parameterIndex, long longParamValue)
        {
            this.WriteElementParameter(componentName, ConvertIntToString(elementKey), parameterIndex, longParamValue);
        }

        public void WriteElementParameter(string componentName, int elementKey, int parameterIndex, double doubleParamValue)
        {
            this.WriteElementParameter(componentName, ConvertIntToString(elementKey), parameterIndex, doubleParamValue);
        }

        public void WriteElementParameter(string componentName, int elementKey, int parameterIndex, object objectParamValue)
        {
            this.WriteElementParameter(componentName, ConvertIntToString(elementKey), parameterIndex, objectParamValue);
        }

        /// <summary>
        /// Sets the alignment of one column in the current part only. Only Left produces a negative
        /// field width; every other value, None included, right-aligns the column.
        /// </summary>
        public void SetElementParameterAlignment(string componentName, int parameterIndex, ETALParameterAlignment alignment)
        {
            this._sectionList[componentName].CurrentPart.SetParameterAlignment(parameterIndex, alignment);
        }

        /// <summary>
        /// The key alignment is set on the current part. Later parts created by NewPart copy it
        /// when it is not None.
        /// </summary>
        public void SetElementKeyAlignment(string componentName, ETALParameterAlignment alignment)
        {
            this._sectionList[componentName].CurrentPart.KeyAlignment = alignment;
        }

        /// <summary>
        /// Replaces, rather than extends, the section's description lines. The section is created
        /// if it does not exist yet.
        /// </summary>
        public void SetComponentDescription(string componentName, string[] description)
        {
            this._sectionList[componentName].Description.Clear();
            this._sectionList[componentName].Description.AddRange(description);
        }

        public void SetComponentDescription(string componentName, IEnumerable<string> description)
        {
            this._sectionList[componentName].Description.Clear();
            this._sectionList[componentName].Description.AddRange(description);
        }

        /// <summary>
        /// Save writes this text after '#' on the section's header line.
        /// </summary>
        public void SetComponentShortDescription(string componentName, string description)
        {
            this._sectionList[componentName].ShortDescription = description;
        }

        /// <summary>
        /// Replaces the description lines of the record under elementKey in the current part,
        /// creating the record if needed.
        /// </summary>
        public void SetElementDescription(string componentName, string elementKey, string[] description)
        {
            this._sectionList[componentName].CurrentPart[elementKey].Description.Clear();
            this._sectionList[componentName].CurrentPart[elementKey].Description.AddRange(description);
        }

        public void SetElementDescription(string componentName, string elementKey, IEnumerable<string> description)
        {
            this._sectionList[componentName].CurrentPart[elementKey].Description.Clear();
            this._sectionList[componentName].CurrentPart[elementKey].Description.AddRange(description);
        }
        
        /// <summary>
        /// Save writes this text after '#' at the end of the record's line.
        /// </summary>
        public void SetElementShortDescription(string componentName, string elementKey, string description)
        {
            this._sectionList[componentName].CurrentPart[elementKey].ShortDescription = description;
        }

        /// <summary>
        /// Sets the type Save matches against Subsection placeholders. Without it the section's
        /// type is its own name.
        /// </summary>
        public void SetComponentType(string componentName, string componentType)
        {
            this._sectionList[componentName].SectionType = componentType;
        }

        /// <summary>
        /// Returns a CZGSectionWriter bound to this writer and to the component name.
        /// </summary>
        public IETALSectionWriter WriteSection(string componentName)
        {
            return new CZGSectionWriter(this, componentName);
        }

        #endregion

        #region WriteSectionValue

        /// <summary>
        /// Named parameters are stored by name on the record. Setting the same name again
        /// overwrites the earlier value. Save writes them after the positional ones as
        /// "name:value".
        /// </summary>
        public void WriteElementNamedParameter(string sectionName, string elementKey, string parameterName, int paramValue)
        {
            this._sectionList[sectionName].CurrentPart[elementKey].SetNamedParameter(parameterName, ConvertIntToString(paramValue));
        }

        public void WriteElementNamedParameter(string sectionName, string elementKey, string parameterName, string paramValue)
        {
            this._sectionList[sectionName].CurrentPart[elementKey].SetNamedParameter(parameterName, paramValue);
        }

        #endregion

        #region WriteValuesToResource

        /// <summary>
        /// Writes three resource values for one item, under the names CzgLangsMask.Ru, En and Es as
        /// their enum names give them, taken from the matching fields of the LangStringParameter.
        /// </summary>
        public void WriteElementNamedParameterToResource(string sectionName, string elementKey, int parameterIndex, LangStringParameter paramValue)
        {
            WriteElementNamedParameterToResource(sectionName, elementKey, parameterIndex, CzgLangsMask.Ru.ToString(), paramValue.Ru);
            WriteElementNamedParameterToResource(sectionName, elementKey, parameterIndex, CzgLangsMask.En.ToString(), paramValue.En);
            WriteElementNamedParameterToResource(sectionName, elementKey, parameterIndex, CzgLangsMask.Es.ToString(), paramValue.Es);
        }


        public void WriteElementNamedParameterToResource(string sectionName, int elementKey, int parameterIndex, LangStringParameter paramValue)
        {
            this.WriteElementNamedParameterToResource(sectionName, ConvertIntToString(elementKey), parameterIndex, paramValue);
        }

        /// <summary>
        /// Selects the resource section and the item for the key and parameter index pair, then
        /// sets the named value on it. It touches only the resource list, never the CZG sections.
        /// </summary>
        public void WriteElementNamedParameterToResource(string sectionName, string elementKey, int parameterIndex, string prameterName, string paramValue)
        {
            this._resourcesList
                .SetSection(sectionName).SetItem(elementKey, parameterIndex).SetNamedParameter(prameterName, paramValue);
        }

        public void WriteElementNamedParameterToResource(string sectionName, int elementKey, int parameterIndex, string prameterName, string paramValue)
        {
            this.WriteElementNamedParameterToResource(sectionName, ConvertIntToString(elementKey), parameterIndex, prameterName, paramValue);
        }

        /// <summary>
        /// Resource-level named parameters become attributes of the root element in SaveResources.
        /// </summary>
        public void WriteNamedParameterToResource(string parameterName, string paramValue)
        {
            this._resourcesList.SetNamedParameter(parameterName, paramValue);
        }

        public void WriteNamedParameterToResource(string parameterName, int paramValue)
        {
            this.WriteNamedParameterToResource(parameterName, ConvertIntToString(paramValue));
        }

        /// <summary>
        /// Truncates the record so that it keeps only parameters 0 to maxIndex-1, for example 5
        /// parameters with maxIndex 3 keep three. The Count check skips records that are already
        /// short enough, since List.RemoveRange throws when startIndex is past the end.
        /// </summary>
        public void RemoveRangeParameters(string componentName, string elementKey, int maxIndex)
        {
            if (_sectionList[componentName].CurrentPart[elementKey].Parameters.Count() > maxIndex) 
                _sectionList[componentName].CurrentPart[elementKey].RemoveRangeParameters(maxIndex);
        }

        #endregion

        #region GetCollectionInfo

        /// <summary>
        /// Returns the record count of the first part with the given name, or of the current part
        /// when no name is given. A missing section or part gives 0, and no section is created.
        /// </summary>
        public int GetSectionElementsCount(string sectionName, string partName = "")
        {
            var section = GetSection(sectionName);
            if (section == null) return 0;

            if (!String.IsNullOrEmpty(partName))
                return section.Parts.FirstOrDefault(p => p.Name == partName)?.RecordCount ?? 0;

            return section.CurrentPart.RecordCount;
        }

        /// <summary>
        /// Returns the first integer key whose record has paramValue at paramIndex, comparing with
        /// StringComparison.InvariantCulture. A missing parameter reads as "", so the default
        /// paramValue matches records that lack that index. Keys that do not parse as integers are
        /// skipped. 0 is returned when nothing matches, when the section or part is missing, or
        /// when the matching key is itself 0.
        /// </summary>
        public int GetSectionFirstElementIndex(string sectionName, int paramIndex, string paramValue = "", string partName = "")
        {
            if (paramIndex < 0) throw new ArgumentOutOfRangeException("paramIndex", paramIndex, Resources.NegativeParamValueError);

            var section = GetSection(sectionName);
            if (section == null) return 0;

            var sectionPart = string.IsNullOrEmpty(partName) ? section.CurrentPart : section.Parts.FirstOrDefault(p => p.Name == partName);
            if (sectionPart == null) return 0;

            foreach (var element in sectionPart)
            {
                int index;
                if (string.Equals(element.Value.GetParameter(paramIndex), paramValue, StringComparison.InvariantCulture) &&
                    int.TryParse(element.Key, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
                    return index;
            }
            return 0;
        }

        #endregion

        #endregion
        
        #region Nested Types

        /// <summary>
        /// One keyed line of a part: positional parameters in order, plus named parameters and
        /// description text.
        /// </summary>
        internal class Record
        {
            #region Fields

            private readonly List<string> _parameterList = new List<string>();

            public List<string> Description = new List<string>();
            public string ShortDescription = string.Empty;

            #endregion

            #region Properties

            /// <summary>
            /// Counts stored positions, including the empty strings padded in by SetParameter.
            /// </summary>
            public int ParameterCount
            {
                get
                {
                    return this._parameterList.Count;
                }
            }

            public string this[int index]
            {
                get
                {
                    return this.GetParameter(index);
                }
                set
                {
                    this.SetParameter(index, value);
                }
            }

            public IEnumerable<string> Parameters
            {
                get
                {
                    return this._parameterList;
                }
            }

            public IDictionary<string, string> NamedParameters { get; private set; }            

            #endregion

            #region .Ctor

            public Record()
            {
                this.NamedParameters = new Dictionary<string, string>();
            }

            #endregion
            
            #region Methods

            /// <summary>
            /// An index past the end reads as an empty string instead of throwing.
            /// </summary>
            public string GetParameter(int index)
            {
                return index < this.ParameterCount ? this._parameterList[index] : string.Empty;
            }

            /// <summary>
            /// Writing past the end pads with empty strings first. For example, setting index 3 on
            /// an empty record adds four entries and then sets the last one.
            /// </summary>
            public void SetParameter(int index, string value)
            {
                if (index >= this.ParameterCount)
                    while (index >= this.ParameterCount)
                        this._parameterList.Add(string.Empty);

                this._parameterList[index] = value;
            }

            public string GetNamedParameter(string paramName)
            {
                string paramValue;
                return this.NamedParameters.TryGetValue(paramName, out paramValue) ? paramValue : string.Empty;
            }

            public void SetNamedParameter(string paramName, string paramValue)
            {
                this.NamedParameters[paramName] = paramValue;
            }

            /// <summary>
            /// Removes everything from startIndex to the end. A startIndex greater than the count
            /// throws from List.RemoveRange.
            /// </summary>
            public void RemoveRangeParameters(int startIndex)
            {
                this._parameterList.RemoveRange(startIndex, this._parameterList.Count - startIndex);
            }

            #endregion
        }

        /// <summary>
        /// A block of records in one section. A key list keeps the insertion order that Save and
        /// GetSectionPartAsString write in, and a dictionary holds the records. Enumeration goes
        /// over the dictionary directly.
        /// </summary>
        internal class SectionPart : IEnumerable<KeyValuePair<string, Record>>
        {
            #region Fields

            private List<string> m_KeyList = new List<string>();
            private Dictionary<int, ETALParameterAlignment> m_ParametrsAlignments = new Dictionary<int, ETALParameterAlignment>();
            private Dictionary<string, Record> m_RecordList = new Dictionary<string, Record>();

            public ETALParameterAlignment KeyAlignment = ETALParameterAlignment.None;

            #endregion

            #region Properties

            public int RecordCount
            {
                get
                {
                    return this.m_RecordList.Count;
                }
            }

            /// <summary>
            /// The largest parameter count of any record. Records with 2 and 5 parameters give 5,
            /// and an empty part gives 0.
            /// </summary>
            public int MaxParameterCount
            {
                get
                {
                    int maxParamCount = 0;
                    foreach (Record element in this.m_RecordList.Values)
                    {
                        int paramCount = element.ParameterCount;
                        if (paramCount > maxParamCount) maxParamCount = paramCount;
                    }
                    return maxParamCount;
                }
            }

            /// <summary>
            /// The indexer goes through GetRecord, so reading an unknown key adds an empty record
            /// to the part.
            /// </summary>
            public Record this[string recKey]
            {
                get
                {
                    return this.GetRecord(recKey);
                }
            }

            public IEnumerable<string> Keys
            {
                get
                {
                    return this.m_KeyList;
                }
            }


            public string Name { get; set; }

            #endregion

            #region .Ctor

            public SectionPart() : this(string.Empty) { }

            public SectionPart(string name)
            {
                this.Name = name;
            }

            #endregion

            #region Methods

            /// <summary>
            /// Creates and appends the record on first use, adding the key to both the order list
            /// and the dictionary.
            /// </summary>
            public Record GetRecord(string recordKey)
            {
                if (!this.m_RecordList.ContainsKey(recordKey))
                {
                    this.m_KeyList.Add(recordKey);
                    this.m_RecordList.Add(recordKey, new Record());
                }
                return this.m_RecordList[recordKey];
            }

            /// <summary>
            /// Columns with no alignment set report None.
            /// </summary>
            public ETALParameterAlignment GetParameterAlignment(int paramIndex)
            {
                if (this.m_ParametrsAlignments.ContainsKey(paramIndex))
                    return this.m_ParametrsAlignments[paramIndex];
                else
                    return ETALParameterAlignment.None;
            }

            public void SetParameterAlignment(int paramIndex, ETALParameterAlignment align)
            {
                if (!this.m_ParametrsAlignments.ContainsKey(paramIndex))
                    this.m_ParametrsAlignments.Add(paramIndex, align);
                else
                    this.m_ParametrsAlignments[paramIndex] = align;
            }

            /// <summary>
            /// The longest key in the part, used as the key column width. An empty part gives 0.
            /// </summary>
            public int GetKeyFieldLength()
            {
                int maxKeyLenght = 0;
                foreach (var key in this.m_KeyList)
                {
                    int keyLen = key.Length;
                    if (keyLen > maxKeyLenght) maxKeyLenght = keyLen;
                }
                return maxKeyLenght;
            }

            public string GetKeyFormat()
            {
                string keyFormat = "{0,";
                if (this.KeyAlignment == ETALParameterAlignment.Left)
                    keyFormat += "-";
                keyFormat += GetKeyFieldLength() + "}";
                return keyFormat;
            }

            /// <summary>
            /// The widest value in the column across all records. Records too short for the index
            /// contribute 0 because GetParameter returns "".
            /// </summary>
            public int GetParameterFieldLength(int index)
            {
                int maxParamLenght = 0;
                foreach (string key in this.m_KeyList)
                {
                    var element = this.m_RecordList[key];
                    int paraLen = element[index] != null ? element[index].Length : 0;
                    if (paraLen > maxParamLenght) maxParamLenght = paraLen;
                }
                return index >= 10 ? Math.Max(maxParamLenght, 1) : maxParamLenght;
            }

            /// <summary>
            /// Builds "{0,N}" or "{0,-N}" for the column, with N from GetParameterFieldLength. Only
            /// Left alignment adds the minus sign.
            /// </summary>
            public string GetParameterFormat(int index)
            {
                string paramFormat = "{0,";
                if (this.GetParameterAlignment(index) == ETALParameterAlignment.Left)
                    paramFormat += "-";
                paramFormat += GetParameterFieldLength(index) + "}";
                return paramFormat;
            }

            #endregion

            #region IEnumerable<KeyValuePair<string, Record>> Members

            public IEnumerator<KeyValuePair<string, Record>> GetEnumerator()
            {
                return this.m_RecordList.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.m_RecordList.GetEnumerator();
            }

            #endregion
        }

        /// <summary>
        /// A named section of the CZG output made of one or more parts. It always has at least one
        /// part, because the constructor adds an empty unnamed part.
        /// </summary>
        internal class Section
        {
            private string m_SectionType;

            private List<SectionPart> m_SectionPartList = new List<SectionPart>();
            private List<string> m_Description = new List<string>();
            private string m_ShortDescription = string.Empty;

            public ReadOnlyCollection<SectionPart> Parts { get; private set; }
            
            /// <summary>
            /// Writes always go to the last part. Last() never sees an empty list, because the
            /// constructor adds the first part.
            /// </summary>
            public SectionPart CurrentPart
            {
                get
                {
                    return this.m_SectionPartList.Last();
                }
            }

            public List<string> Description
            {
                get
                {
                    return m_Description;
                }
            }

            public string ShortDescription
            {
                get
                {
                    return this.m_ShortDescription;
                }
                set
                {
                    this.m_ShortDescription = value;
                }
            }

            public string Name { get; private set; }

            public string SectionType
            {
                get
                {
                    // With no type set, the section's name is used as its type.
                    return this.m_SectionType ?? this.Name;
                }
                set
                {
                    this.m_SectionType = value;
                }
            }

            public Section(string name)
            {
                this.Name = name;
                this.m_SectionPartList.Add(new SectionPart());
                // Parts is a read-only view over the live list, so parts added later by NewPart
                // appear in it.
                this.Parts = this.m_SectionPartList.AsReadOnly();
            }

            /// <summary>
            /// A new part is added only when the current one already has records. An empty current
            /// part is reused and only renamed, so repeated calls never create empty parts.
            /// </summary>
            public void NewPart(string name)
            {
                if (this.CurrentPart.RecordCount > 0)
                {
                    this.m_SectionPartList.Add(new SectionPart(name));
                    //переносим выравнивание ключа
                    if (this.m_SectionPartList[this.Parts.Count - 2].KeyAlignment != ETALParameterAlignment.None)
                        this.CurrentPart.KeyAlignment = this.m_SectionPartList[this.Parts.Count - 2].KeyAlignment;
                }
                else
                {
                    this.CurrentPart.Name = name;
                }
            }

            public void NewPart()
            {
                this.NewPart(string.Empty);
            }
        }

        internal class SectionList : IEnumerable<Section>
        {
            #region Fields

            private readonly List<string> m_SectionNameList = new List<string>();
            private readonly Dictionary<string, Section> m_SectionList = new Dictionary<string, Section>();

            #endregion

            #region Properties

            /// <summary>
            /// The indexer creates the section when the name is unknown, so read-only callers test
            /// SectionNames first.
            /// </summary>
            public Section this[string sectionName]
            {
                get
                {
                    return this.GetSection(sectionName);
                }
            }

            

            /// <summary>
            /// Read-only view of the creation-ordered name list. Save and GetSection use it to test
            /// for a name without creating the section.
            /// </summary>
            public ReadOnlyCollection<string> SectionNames { get; private set; }

            #endregion

            #region .Ctor

            public SectionList()
            {
                this.SectionNames = m_SectionNameList.AsReadOnly();
            }

            #endregion

            #region Method

            /// <summary>
            /// Creates and registers the section on first request. The name list keeps creation
            /// order for enumeration.
            /// </summary>
            public Section GetSection(string sectionName)
            {
                if (!this.m_SectionList.ContainsKey(sectionName))
                {
                    this.m_SectionNameList.Add(sectionName);
                    this.m_SectionList.Add(sectionName, new Section(sectionName));
                }
                return this.m_SectionList[sectionName];
            }

            #endregion

            #region IEnumerable<Section> Members

            /// <summary>
            /// Yields sections in the order they were first created, which is the order unplaced
            /// sections and subsections are written by Save.
            /// </summary>
            public IEnumerator<Section> GetEnumerator()
            {
                foreach (string sectionName in this.m_SectionNameList)
                    yield return this.m_SectionList[sectionName];
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                foreach (string sectionName in this.m_SectionNameList)
                    yield return this.m_SectionList[sectionName];
            }

            #endregion
        }

        #endregion
    }
}
