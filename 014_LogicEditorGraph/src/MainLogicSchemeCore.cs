/*
 * Reads and writes logic schemes as XML, combining up to three files into one document before
 * handing it to the base Load: hard logic, flex logic and a scheme-only part. The compiled logic
 * and address-map text from each part are kept in public fields. On save, the scheme is built as
 * XML, the element section is optionally packed into a gzip archive encoded as Base64, and
 * compiled logic and map tags are inserted at the top. Setting LogicSchemeVersion runs a
 * conversion step on the current elements, so every load that reads a version can reorder them.
 */
namespace LogicEditor.Graph
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.Linq;

    using Syrotec.AltFXtension;

    using LogicEditor.Graph.LogicElements;

    using Melrevio.CZGLib.CZG;

    using Melrevio.Common;

    [Serializable]
    public class MainLogicSchemeCore : LogicScheme
    {
        #region const

        /// <summary>
        /// This is the newest format version, but GetSchemeVersion maps the literal text
        /// "LastVersion" to Version_4_5, not to this value.
        /// </summary>
        public const LogicSchemeVersion LastVersion = LogicSchemeVersion.Version_4_6;

        private const string XmlTagNameLogic = "Logic";
        private const string XmlTagNameMap = "Map";

        private const string XmlTagNameLogic32 = "Logic32";
        private const string XmlTagNameMap32 = "Map32";

        private const string XmlAttrSchemeArchived = "Archived";

        private const string XmlTagArchivedLogicScheme = "ArchivedLogicScheme";
        private const string XmlAttrArchivedLogicSchemeCodingType = "CodingType";

        private const string XmlTagNameElement = "Element";
        private const string XmlAttributeVersionScheme = "Version";
        private const string XmlAttrHostAppVersion = "AppVersion";

        /// <summary>
        /// Sets how archived scheme text is encoded. Hex is used for archives that have no
        /// CodingType attribute, while saving always writes Base64.
        /// </summary>
        private enum ArchiveLogicCodingType { Hex, Base64 }

        private const ArchiveLogicCodingType DefaultArchiveLogicCodingType = ArchiveLogicCodingType.Hex;
        private const ArchiveLogicCodingType SaveArchiveLogicCodingType = ArchiveLogicCodingType.Base64;

        #endregion

        #region fields
        /// <summary>
        /// Hold the compiled logic and address-map text from the Logic and Map tags of the
        /// hard-logic file; the Flex pair holds the same for the flex file.
        /// </summary>
        public string compiledDSPLogic = string.Empty;
        public string compiledTempAdressMap = string.Empty;

        public string compiledDSPFlexLogic = string.Empty;
        public string compiledTempAdressFlexMap = string.Empty;

        private LogicSchemeVersion _logicSchemeVersion = LogicSchemeVersion.Version_0;
        #endregion


        #region constructors
        protected MainLogicSchemeCore()
            : base(null)
        { }

        #endregion constructors

        #region props
        /// <summary>
        /// Every assignment, even of the same value, calls ConvertLogicSchemeFrom with the previous
        /// version, so it acts on whatever Elements holds at that moment.
        /// </summary>
        public LogicSchemeVersion LogicSchemeVersion
        {
            get => _logicSchemeVersion;
            set
            {
                var prevLogicSchemeVersion = _logicSchemeVersion;
                _logicSchemeVersion = value;
                ConvertLogicSchemeFrom(prevLogicSchemeVersion);
            }
        }

        /// <summary>
        /// Lists character pairs swapped in the packed XML text before compression: each Greek
        /// capital delta is replaced by the increment sign.
        /// </summary>
        private static List<Tuple<char, char>> replaceablePairChars = new[]
        {
            new Tuple<char, char>('Δ', '∆')
        }.ToList();
        public string HostAppVersion { get; private set; }
        #endregion props

        #region override
        public override bool ElementNameShouldBeUnique
        {
            // Schemes older than Version_4 require unique element names.
            get { return this.LogicSchemeVersion < LogicSchemeVersion.Version_4; }
        }

        #endregion

        #region property
        public bool HasCompiledDSPLogic { get { return !string.IsNullOrEmpty(compiledDSPLogic); } }
        #endregion

        #region load/save
        /// <summary>
        /// Merges the part files into one document and passes its root to the base Load. A null
        /// path for any part throws ArgumentNullException.
        /// </summary>
        public void Load(Dictionary<LogicPart, string> fileStreams)
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", string.Empty));

            // Parts are handled in LogicPart order. The flex branch below appends into the
            // hard-logic root, so it only works if HardLogic was imported earlier in this loop.
            foreach (var fileStream in fileStreams.OrderBy(x=>x.Key))
            {
                if (fileStream.Value == null) throw new ArgumentNullException("fileStreams");
                var xmlDocument = new XmlDocument { XmlResolver = null };
                using (var stream = new FileStream(fileStream.Value, FileMode.Open, FileAccess.Read))
                {
                    xmlDocument.Load(stream);
                }

                var xmlRoot = xmlDocument.DocumentElement;
                if (xmlRoot == null) throw new ArgumentException("Xml document element not found.");
                // The version and host app version are taken from every file in turn, so the last
                // part processed wins. Each version assignment also triggers conversion.
                this.LogicSchemeVersion = GetSchemeVersion(xmlDocument);
                HostAppVersion = (string)xmlRoot.ReadAttribute(XmlAttrHostAppVersion);

                // Packed files are expanded in place first, so the Logic, Map and primitive
                // lookups below see the unpacked elements.
                if (IsLogicSchemePacked(xmlDocument))
                    UnpackLogicScheme(xmlDocument);

                // Only the first child text of the first Logic tag is kept, routed by part; a
                // scheme-only part ignores it.
                var fileHS = xmlDocument.GetElementsByTagName(XmlTagNameLogic).Cast<XmlNode>().FirstOrDefault();
                if (fileHS != null && fileHS.FirstChild != null)
                {
                    if (fileStream.Key == LogicPart.FlexLogic)
                        compiledDSPFlexLogic = fileHS.FirstChild.Value;
                    else if (fileStream.Key == LogicPart.HardLogic)
                        compiledDSPLogic = fileHS.FirstChild.Value;
                }

                var fileMap = xmlDocument.GetElementsByTagName(XmlTagNameMap).Cast<XmlNode>().FirstOrDefault();
                if (fileMap != null && fileMap.FirstChild != null)
                {
                    if (fileStream.Key == LogicPart.FlexLogic)
                        compiledTempAdressFlexMap = fileMap.FirstChild.Value;
                    else if (fileStream.Key == LogicPart.HardLogic)
                        compiledTempAdressMap = fileMap.FirstChild.Value;
                }
                // A file with primitives does one of three things: it becomes the base of the
                // merged document (hard logic), adds its primitives to the hard-logic container
                // (flex with hard present), or replaces the merged document outright. A scheme
                // part without primitives also replaces it.
                if (xmlRoot.SelectSingleNode(XmlTagPrimitives) != null)
                {
                    if (fileStream.Key == LogicPart.HardLogic)
                    {
                        // Clone plus ImportNode copies the hard-logic root into doc as its
                        // document element.
                        var importNode = doc.ImportNode(xmlRoot.Clone(), true);
                        doc.AppendChild(importNode);
                    }
                    else if (fileStream.Key == LogicPart.FlexLogic && fileStreams.ContainsKey(LogicPart.HardLogic))
                    {
                        var datacontainer = xmlRoot[XmlTagPrimitives];
                        var docDataContainer = doc[XmlTagNameElement][XmlTagPrimitives];

                        foreach (XmlNode item in datacontainer.ChildNodes)
                        {
                            var importNode = doc.ImportNode(item.Clone(), true);
                            docDataContainer.AppendChild(importNode);
                        }
                    }
                    else
                        doc = xmlDocument;
                }
                else if (fileStream.Key == LogicPart.LogicScheme)
                    doc = xmlDocument;
            }

            // If no branch stored a root, doc holds only the declaration and DocumentElement is
            // null here.
            Load(doc.DocumentElement);
        }

        /// <summary>
        /// Always loads fileName as hard logic. The model's flex and scheme file names are looked
        /// up in the same directory and added only when those files exist.
        /// </summary>
        public void Load(string fileName, LogicFileModel logicModel = null)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            if (!File.Exists(fileName)) throw new FileNotFoundException();

            var fileStreams = new Dictionary<LogicPart, string>();

            string dir = Path.GetDirectoryName(fileName);
            fileStreams.Add(LogicPart.HardLogic, fileName);
            if (logicModel != null && !String.IsNullOrEmpty(dir))
            {
                if (!String.IsNullOrEmpty(logicModel.FlexFileName)
                    && File.Exists(Path.Combine(dir, logicModel.FlexFileName)))
                    fileStreams.Add(LogicPart.FlexLogic, Path.Combine(dir, logicModel.FlexFileName));

                if (!String.IsNullOrEmpty(logicModel.SchemeFileName)
                    && File.Exists(Path.Combine(dir, logicModel.SchemeFileName)))
                    fileStreams.Add(LogicPart.LogicScheme, Path.Combine(dir, logicModel.SchemeFileName));
            }

            Load(fileStreams);
        }

        /// <summary>
        /// Parses the argument as XML text, not as a path, and only sets the version from it; this
        /// still runs the element conversion.
        /// </summary>
        public void LoadVersion(string fileStreams)
        {
            if (fileStreams == null) throw new ArgumentNullException("fileStreams");

            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(fileStreams);
            var xmlRoot = xmlDocument.DocumentElement;
            if (xmlRoot == null) throw new ArgumentException("Xml document element not found.");
            this.LogicSchemeVersion = GetSchemeVersion(xmlDocument);
        }

        /// <summary>
        /// Here the argument is passed to XmlDocument.Load as a path or URI. A packed file counts
        /// as containing a scheme when it has an archive node, and an unpacked one when it has a
        /// primitives node.
        /// </summary>
        public bool CheckStreamContainsLogicScheme(string fileStreams)
        {
            if (fileStreams == null) throw new ArgumentNullException("fileStreams");

            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.Load(fileStreams);
            var xmlRoot = xmlDocument.DocumentElement;
            if (xmlRoot == null) throw new ArgumentException("Xml document element not found.");
            if (IsLogicSchemePacked(xmlDocument))
                return xmlRoot.SelectSingleNode(XmlTagArchivedLogicScheme) != null;

            return xmlRoot.SelectSingleNode(XmlTagPrimitives) != null;
        }

        /// <summary>
        /// HostAppVersion is set first because GetSchemeAsXmlDocument writes it onto the root,
        /// whose name must be Element or the next check throws.
        /// </summary>
        public void Save(Stream stream, string appVersion, string compiledLogic, string compiledLogicMap, LogicPart logicPart, string compiledLogic32 = "", string compiledLogicMap32 = "")
        {
            this.HostAppVersion = appVersion;
            var xDocument = GetSchemeAsXmlDocument(logicPart);

            var logicElement = xDocument.Element(XmlTagNameElement);
            if (logicElement == null) throw new InvalidOperationException();

            // Outside LogicSim mode and for logic parts, Logic and Map tags are added as the first
            // two children of the root, each value starting with a newline. The 32 variants follow
            // Map only when either 32 string is non-empty, and then both are written.
            if (Commons.AppFormMode != FormRightsMode.LogicSim && logicPart != LogicPart.LogicScheme)
            {
                var xLogicTag = new XElement(XmlTagNameLogic);
                logicElement.AddFirst(xLogicTag);
                xLogicTag.SetValue(Environment.NewLine + compiledLogic);

                var xmapTag = new XElement(XmlTagNameMap);
                xLogicTag.AddAfterSelf(xmapTag);
                xmapTag.SetValue(Environment.NewLine + compiledLogicMap);

                if (!string.IsNullOrEmpty(compiledLogic32) || !string.IsNullOrEmpty(compiledLogicMap32)) {
                    var xLogicTag32 = new XElement(XmlTagNameLogic32);
                    xmapTag.AddAfterSelf(xLogicTag32);
                    xLogicTag32.SetValue(Environment.NewLine + compiledLogic32);

                    var xmapTag32 = new XElement(XmlTagNameMap32);
                    xLogicTag32.AddAfterSelf(xmapTag32);
                    xmapTag32.SetValue(Environment.NewLine + compiledLogicMap32);
                }
            }
            xDocument.Save(stream);
        }

        /// <summary>
        /// Writes each line followed by Environment.NewLine as UTF-8 bytes with no byte-order mark.
        /// The stream is neither flushed nor closed here.
        /// </summary>
        public void SaveContent(Stream stream, List<string> content)
        {
            foreach (var line in content)
            {
                var ln = line + Environment.NewLine;
                var streamWriter = Encoding.UTF8.GetBytes(ln);
                stream.Write(streamWriter, 0, streamWriter.Length);
            }
        }

        /// <summary>
        /// Creates or truncates the file. isFlex picks the flex part, otherwise hard logic is used,
        /// and no 32-bit logic is written.
        /// </summary>
        public void Save(string fileName, string appVersion, string compiledLogic, string compiledLogicMap, bool isFlex = false)
        {
            using (var fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Save(fileStream, appVersion, compiledLogic, compiledLogicMap, isFlex ? LogicPart.FlexLogic : LogicPart.HardLogic);
            }
        }

        #endregion load/save

        #region static

        /// <summary>
        /// Reads the Version attribute of the first Element tag anywhere in the document. A missing
        /// attribute means Version_0 and the text LastVersion means Version_4_5; any other text
        /// must be an enum member name, or Enum.Parse throws.
        /// </summary>
        public static LogicSchemeVersion GetSchemeVersion(XmlDocument xmlDocument)
        {
            var xnList = xmlDocument.GetElementsByTagName(XmlTagNameElement);
            XmlNode elementNode = xnList[0];
            if (elementNode.Attributes.GetNamedItem(XmlAttributeVersionScheme) != null)
            {
                if (elementNode.Attributes.GetNamedItem(XmlAttributeVersionScheme).Value == "LastVersion")
                    return LogicSchemeVersion.Version_4_5;
                else
                    return
                    (LogicSchemeVersion)
                    Enum.Parse(typeof(LogicSchemeVersion), elementNode.Attributes.GetNamedItem(XmlAttributeVersionScheme).Value);
            }
            else
                return LogicSchemeVersion.Version_0;
        }

        #endregion static

        #region private methods

        /// <summary>
        /// Packs the element section for formats up to Version_4_5 and for scheme-only parts. In
        /// both branches, AppVersion and Version are then set on the root, with Version written as
        /// the enum name that GetSchemeVersion parses back.
        /// </summary>
        private XDocument GetSchemeAsXmlDocument(LogicPart logicPart)
        {
            var xDocument = new XDocument { Declaration = new XDeclaration("1.0", "UTF-8", null) };
            XElement xElement = null;
            if (this.LogicSchemeVersion <= LogicSchemeVersion.Version_4_5 || logicPart == LogicPart.LogicScheme)
            {
                xElement = GetSchemeAsXmlElement(logicPart);
                xDocument.Add(xElement);
                PackLogicScheme(xDocument);
            }
            else
            {
                // Unpacked, but with the part's elements as in the packed form, so the file loads
                // back without a separate scheme part.
                xElement = GetSchemeAsXmlElement(logicPart);
                xDocument.Add(xElement);
            }

            xElement.SetAttributeValue(XmlAttrHostAppVersion, HostAppVersion);
            xElement.SetAttributeValue(XmlAttributeVersionScheme, LogicSchemeVersion);

            return xDocument;
        }
        #endregion private methods

        #region logic scheme convertion

        /// <summary>
        /// When the version crosses from below Version_4_1 to at least Version_4_1, all DT elements
        /// move to the end of Elements, sorted by the number ending their names, while other
        /// elements keep their order. For example, DT10, DT2 becomes DT2, DT10. Lowering the
        /// version does nothing.
        /// </summary>
        private void ConvertLogicSchemeFrom(LogicSchemeVersion prevLogicSchemeVersion)
        {
            if (prevLogicSchemeVersion < LogicSchemeVersion.Version_4_1
                && this.LogicSchemeVersion >= LogicSchemeVersion.Version_4_1)
            {
                var dtsSortedByNumbers = Elements.OfType<DTElement>().OrderBy(GetLogicElementNumberFromName).ToList();
                Elements.RemoveAll(item => item is DTElement);

                Elements.AddRange(dtsSortedByNumbers);
            }
        }

        /// <summary>
        /// Takes the optionally negative digit run at the end of the name: "DT12" gives 12, "DT-3"
        /// gives -3, and a name with no trailing digits gives 0.
        /// </summary>
        private static int GetLogicElementNumberFromName(LogicSchemeObject dtElement)
        {
            var match = Regex.Match(dtElement.Name, @"(-?\d+)$");
            return
                match.Success ?
                    int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture)
                    :
                    0;
        }

        #endregion

        #region packing

        /// <summary>
        /// Returns true only when the root has an Archived attribute that bool.Parse reads as true,
        /// such as "True" or "true". Other non-boolean text throws.
        /// </summary>
        private static bool IsLogicSchemePacked(XmlDocument xmlDocument)
        {
            var root = xmlDocument.DocumentElement;
            if (root == null) throw new ArgumentException();
            var xmlAttribute = root.Attributes[XmlAttrSchemeArchived];
            return xmlAttribute != null && bool.Parse(xmlAttribute.Value);
        }

        /// <summary>
        /// Any failure while loading or parsing, such as malformed XML or an unparsable Archived
        /// value, returns false instead of throwing. Only a null name or a missing file throws.
        /// </summary>
        public static bool IsLogicSchemePacked(string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            if (!File.Exists(fileName)) throw new FileNotFoundException();

            try
            {
                var xmlDocument = new XmlDocument { XmlResolver = null };
                xmlDocument.Load(fileName);
                return IsLogicSchemePacked(xmlDocument);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the ArchivedLogicScheme node with the decompressed top-level elements, appended
        /// at the end of the root, and marks the root Archived=False. A missing root or archive
        /// node throws ArgumentException.
        /// </summary>
        private static void UnpackLogicScheme(XmlDocument xmlDocument)
        {
            var root = xmlDocument.DocumentElement;
            if (root == null) throw new ArgumentException();

            var xmlNode = root[XmlTagArchivedLogicScheme];
            if (xmlNode == null) throw new ArgumentException();

            string archivedString = xmlNode.InnerText.Trim();
            ArchiveLogicCodingType archiveLogicCodingType = DefaultArchiveLogicCodingType;
            if (xmlNode.Attributes[XmlAttrArchivedLogicSchemeCodingType] != null)
            {
                archiveLogicCodingType = (ArchiveLogicCodingType)Enum.Parse(typeof(ArchiveLogicCodingType),
                                                                            xmlNode.Attributes[
                                                                                XmlAttrArchivedLogicSchemeCodingType].Value);
            }

            root.RemoveChild(xmlNode);
            DecompressString(archivedString, archiveLogicCodingType).
                ForEach(a =>
                {
                    if (a.DocumentElement != null)
                        root.AppendChild(xmlDocument.ImportNode(a.DocumentElement, true));
                });

            root.SetAttribute(XmlAttrSchemeArchived, false.ToString());
        }

        /// <summary>
        /// Writes an unpacked copy of srcFileName to dstFileName; the source file is not changed.
        /// </summary>
        public static void UnpackLogicScheme(string srcFileName, string dstFileName)
        {
            if (srcFileName == null) throw new ArgumentNullException("srcFileName");
            if (dstFileName == null) throw new ArgumentNullException("dstFileName");
            if (!File.Exists(srcFileName)) throw new FileNotFoundException();

            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.Load(srcFileName);

            UnpackLogicScheme(xmlDocument);

            xmlDocument.Save(dstFileName);
        }

        /// <summary>
        /// Serializes the ElementSettings element, then each primitive wrapped in literal
        /// Primitives tags, as one text sequence. That text is compressed into a new
        /// ArchivedLogicScheme child and the root is marked archived. Roots without primitives are
        /// left as they are.
        /// </summary>
        private static void PackLogicScheme(XDocument xmlDocument)
        {
            if (xmlDocument == null) throw new ArgumentNullException("xmlDocument");

            var xRoot = xmlDocument.Root;
            if (xRoot == null) throw new ArgumentException();
            if (xRoot.Element(XmlTagPrimitives) == null) return;

            var xLogic = xRoot.Element(XmlTagNameLogic);
            var xMap = xRoot.Element(XmlTagNameMap);
            string simpleOpenTag = "<Primitives>";
            string simpleCloseTag = "</Primitives>";

            var xElementSettings = xRoot.Element(XmlTagElementSettings);
            var elementList = new List<StringBuilder>();
            using (var xmlReader = xElementSettings.CreateReader())
            {
                xmlReader.MoveToContent();
                elementList.Add(new StringBuilder(xmlReader.ReadOuterXml()));
            }
            elementList.Add(new StringBuilder(simpleOpenTag));
            var elements = xRoot.Element(XmlTagPrimitives).Elements().ToList();
            foreach (var primitive in elements)
            {
                using (var xmlReader = primitive.CreateReader())
                {
                    xmlReader.MoveToContent();
                    elementList.Add(new StringBuilder(xmlReader.ReadOuterXml()));
                }
            }
            elementList.Add(new StringBuilder(simpleCloseTag));

            replaceablePairChars.Each(x => elementList.Each(a => a.Replace(x.Item1, x.Item2)));

            // Removes all child nodes but keeps the root's attributes. Logic and Map were captured
            // above and are re-added at the front afterward, giving the order Logic, Map, then the
            // archive.
            xRoot.RemoveNodes();

            var xArchivedLogicScheme = new XElement(XmlTagArchivedLogicScheme);
            xRoot.Add(xArchivedLogicScheme);
            xArchivedLogicScheme.SetValue(CompressString(elementList, SaveArchiveLogicCodingType));
            xArchivedLogicScheme.SetAttributeValue(XmlAttrArchivedLogicSchemeCodingType, SaveArchiveLogicCodingType.ToString());

            xRoot.SetAttributeValue(XmlAttrSchemeArchived, true.ToString());

            if (xMap != null)
                xRoot.AddFirst(xMap);

            if (xLogic != null)
                xRoot.AddFirst(xLogic);
        }

        /// <summary>
        /// The GZipStream is opened with leaveOpen and disposed before outputStream.ToArray, so the
        /// compressed data and the gzip footer are complete when encoded. Hex writes two uppercase
        /// digits per byte, so 0x1F becomes "1F".
        /// </summary>
        private static string CompressString(IEnumerable<StringBuilder> list, ArchiveLogicCodingType codingType)
        {
            var resultStrBuilder = new StringBuilder();
            using (var outputStream = new MemoryStream())
            {
                using (var gZipStream = new GZipStream(outputStream, CompressionMode.Compress, true))
                {
                    using (var writer = new StreamWriter(gZipStream))
                    {
                        foreach (var strBuilder in list)
                            writer.Write(strBuilder);
                    }
                }
                if (codingType == ArchiveLogicCodingType.Base64)
                {
                    resultStrBuilder.Append(Convert.ToBase64String(outputStream.ToArray()));
                }
                else
                {
                    foreach (var byteVar in outputStream.ToArray())
                        resultStrBuilder.Append(byteVar.ToString("X2"));
                }
            }
            return resultStrBuilder.ToString();
        }

        /// <summary>
        /// Reverses CompressString. Hex text is read as character pairs, ignoring a trailing odd
        /// character, then gunzipped and read as an XML fragment because the payload has several
        /// top-level elements.
        /// </summary>
        private static List<XmlDocument> DecompressString(string str, ArchiveLogicCodingType codingType)
        {
            byte[] byteArray;
            if (codingType == ArchiveLogicCodingType.Base64)
            {
                byteArray = Convert.FromBase64String(str);
            }
            else
            {
                var count = str.Length / 2;
                byteArray = new byte[count];
                var pos = 0;
                for (var i = 0; i < count; i++)
                {
                    var a = str[pos].ToString() + str[pos + 1].ToString();
                    byteArray[i] = Convert.ToByte(a, 16);
                    pos += 2;
                }
            }

            var resultList = new List<XmlDocument>();
            using (var inputStream = new MemoryStream(byteArray) {Position = 0})
            {
                using (var gZipStream = new GZipStream(inputStream, CompressionMode.Decompress, true))
                {
                    var settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment };
                    using (var reader = XmlReader.Create(gZipStream, settings))
                    {
                        // Each top-level element is loaded into its own XmlDocument through
                        // ReadSubtree. Consuming the subtree moves past its children, so nested
                        // elements never appear as separate results.
                        while (reader.Read())
                        {
                            if (reader.NodeType != XmlNodeType.Element)
                                continue;
                            var xmlDocument = new XmlDocument();
                            using (var outReader = reader.ReadSubtree())
                            {
                                xmlDocument.Load(outReader);
                            }
                            resultList.Add(xmlDocument);
                        }
                    }
                }
            }
            return resultList;
        }
        #endregion packing
    }
}
