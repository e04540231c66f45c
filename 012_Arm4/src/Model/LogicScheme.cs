/*
 * Reads a logic-scheme XML file whose payload is a Base64 GZip archive, unpacks it into a flat
 * Elements list and binds those elements to CZG2 logic elements. Load unpacks the archive and
 * writes the unpacked XML beside the source file. It then builds the elements recursively through
 * LoadElement, computes their rectangles and assigns each non-frame element to a frame.
 * BindingWithCzgLogicElements must run after Load, since it resolves each element's
 * LogicElementIndex against the configuration list.
 */
using Arm4.View;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;

namespace Arm4.Model {
    internal class LogicScheme {
        /// <summary>
        /// Filled in depth-first order: a parent is added before its primitives, so its Id is lower
        /// than theirs.
        /// </summary>
        public readonly List<LogicSchemeElement> Elements = new List<LogicSchemeElement>();
        private T200 _t200;
        /// <summary>
        /// Never reset, so Ids keep rising across repeated Load calls.
        /// </summary>
        private int _counterId;

        public LogicScheme(T200 t200, bool isSlowLogic) {
            _t200 = t200;
            IsSlowLogic = isSlowLogic;
        }

        public int Bitness { get; private set; }
        public bool HasElementChanged { get; set; }
        public bool IsSlowLogic { get; private set; }

        public void OnUninitializing() {
            _t200 = null;
            Elements.Clear();
        }

        public void Load(String filename, int bitness) {
            var _xmlLogic = new XmlDocument();
            _xmlLogic.XmlResolver = null;
            _xmlLogic.AppendChild(_xmlLogic.CreateXmlDeclaration("1.0", "utf-8", string.Empty));

            using (FileStream fs = new FileStream(filename, FileMode.Open)) {
                _xmlLogic.Load(fs);
            }

            var root = _xmlLogic.DocumentElement;
            // Bitness is set even when the file holds no archive and the early return leaves
            // Elements as it was.
            Bitness = bitness;

            var archivedScheme = root["ArchivedLogicScheme"];
            if (archivedScheme == null) return;

            var packed = archivedScheme.InnerText.Trim();
            // The archived node is replaced by the decompressed top-level elements, so the root
            // afterwards holds the real scheme content.
            root.RemoveAll();
            DecompressString(packed).ForEach(d => {
                if (d.DocumentElement == null) return;
                var importNode = _xmlLogic.ImportNode(d.DocumentElement, true);
                root.AppendChild(importNode);
            });

            // For "scheme.xml" this writes "scheme_unpacked.xml" in the same folder, replacing any
            // earlier copy.
            using (FileStream fs = new FileStream(Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "_unpacked.xml"), FileMode.Create)) {
                _xmlLogic.Save(fs);
            }

            Elements.Clear();
            // The document root itself must be named "Element" or "Primitive", otherwise
            // LoadElement throws NotSupportedException.
            LoadElement(root, null, false);

            // Rectangles must exist before the frame pass below, which tests them for
            // intersection.
            Elements.AsParallel().ForAll(e => e.CalcRect());

            var frames = Elements.Where(x => x.Type == "Frame").ToList();
            var noFrames = Elements.Except(frames).ToList();
            noFrames.ForEach(e => {
                // A frame is chosen only if it shares the element's parent. With several
                // candidates the first one in load order wins, and the result is null when none
                // overlaps. Frames themselves get no frame assigned.
                var curFrame = frames.FirstOrDefault(f => f.Rect.IntersectsWith(e.Rect) && f.Parent == e.Parent);
                e.Frame = curFrame;
            });
        }

        public string CompressString(string str) {
            var builder = new StringBuilder(str.Length);
            using (var output = new MemoryStream()) {
                // leaveOpen keeps the memory stream usable after the GZip stream closes. Disposing
                // the writer flushes the text and finishes the GZip data before ToArray reads it.
                using (var gzip = new GZipStream(output, CompressionMode.Compress, true)) {
                    using (var sw = new StreamWriter(gzip)) {
                        sw.Write(str);
                    }
                }

                builder.Append(Convert.ToBase64String(output.ToArray()));
            }

            return builder.ToString();
        }

        public List<XmlDocument> DecompressString(string str) {
            var buffer = Convert.FromBase64String(str);
            var result = new List<XmlDocument>();

            using (var input = new MemoryStream(buffer) { Position = 0 }) {
                using (var gzip = new GZipStream(input, CompressionMode.Decompress, true)) {
                    // Fragment conformance lets the decompressed text hold several top-level
                    // elements without a single root.
                    var settings = new XmlReaderSettings {ConformanceLevel = ConformanceLevel.Fragment};
                    using (var xmlReader = XmlReader.Create(gzip, settings)) {
                        while (xmlReader.Read()) {
                            if (xmlReader.NodeType != XmlNodeType.Element) continue;
                            var doc = new XmlDocument();
                            // Disposing the subtree reader leaves the outer reader at the
                            // element's end. Nested elements therefore end up inside their
                            // parent's document rather than as separate entries.
                            using (var reader = xmlReader.ReadSubtree()) {
                                doc.Load(reader);
                            }

                            result.Add(doc);
                        }
                    }
                }
            }

            return result;
        }

        public LogicSchemeElement LoadElement(XmlElement xmlElement, LogicSchemeElement parent, bool subscheme) {
            // The element is registered before its children are loaded, so recursion keeps parents
            // ahead of descendants in Elements.
            var element = new LogicSchemeElement {Parent = parent, Subscheme = subscheme, Id = _counterId++};
            Elements.Add(element);
            foreach (var attrib in xmlElement.Attributes.OfType<XmlAttribute>()) {
                switch (attrib.Name) {
                    case "ElementType":
                    case "Type":
                        element.Type = attrib.Value;
                        break;
                    case "Name":
                        element.Name_Param.Ru = attrib.Value;
                        break;
                    case "NameEn":
                        element.Name_Param.En = attrib.Value;
                        break;
                    case "NameEs":
                        element.Name_Param.Es = attrib.Value;
                        break;
                    case "IsLogicSimCreated":
                        break;
                    case "Visible":
                        // The comparison is exact and case-sensitive, so "true" or "1" yield
                        // false.
                        element.Visible = attrib.Value.Equals("True");
                        break;
                    case "IsFlex":
                        element.IsFlex = attrib.Value.Equals("True");
                        break;
                    case "IsCP":
                        element.IsCP = attrib.Value.Equals("True");
                        break;
                    default:
                        // Any attribute without its own case is kept by name, including
                        // LogicElementIndex-style values read later by the binding methods.
                        element.Attributes[attrib.Name] = attrib.Value;
                        break;
                }
            }

            if (xmlElement.Name == "Primitive") {
                // A primitive carries Location, Size and Scale as direct children; each of them
                // must be present, because the settings reader dereferences them unchecked.
                LoadElementSettings(xmlElement, element);
                var xmlPoints = xmlElement["Points"];
                if (xmlPoints != null) {
                    var val = xmlPoints.Attributes.GetNamedItem("Values").Value;
                    element.Attributes["Points"] = val;
                    // For Values "10,20,30,40" only the first pair is used, giving PosX 10 and
                    // PosY 20. This overrides the Location read just above.
                    var coords = val.Split(',');
                    element.PosX = int.Parse(coords[0]);
                    element.PosY = int.Parse(coords[1]);
                }

                var xmlBranches = xmlElement["Branches"];
                if (xmlBranches == null)
                    return element;

                foreach (var branch in xmlBranches.ChildNodes.OfType<XmlElement>()) {
                    // Each branch's first child element becomes a sibling primitive, with the same
                    // parent and subscheme flag, and is linked back through this primitive's
                    // ComplexLineID.
                    var branchPrimitise = LoadElement(branch.ChildNodes.OfType<XmlElement>().First(), parent, subscheme);
                    branchPrimitise.Attributes["Branch"] = "True";
                    branchPrimitise.Attributes["ParentComplexLineID"] = element.Attributes["ComplexLineID"];
                }
            }
            else if (xmlElement.Name == "Element") {
                var xmlSettings = xmlElement["ElementSettings"];
                if (xmlSettings != null)
                    LoadElementSettings(xmlSettings, element);
                var xmlPrimitives = xmlElement["Primitives"];
                // Without Primitives the SubSystem part is not examined either.
                if (xmlPrimitives == null)
                    return element;

                foreach (var prim in xmlPrimitives.ChildNodes.OfType<XmlElement>())
                    LoadElement(prim, element, subscheme);

                var xmlSubSystem = xmlElement["SubSystem"];
                if (xmlSubSystem == null)
                    return element;

                var xmlSubSystemElement = xmlSubSystem["Element"];
                if (xmlSubSystemElement == null)
                    return element;

                xmlPrimitives = xmlSubSystemElement["Primitives"];
                foreach (var prim in xmlPrimitives.ChildNodes.OfType<XmlElement>())
                    LoadElement(prim, element, true);
            }
            else
                throw new NotSupportedException(xmlElement.Name);

            return element;
        }

        private static void LoadElementSettings(XmlNode xmlElement, LogicSchemeElement element) {
            var xmlLocation = xmlElement["Location"];
            element.PosX = int.Parse(xmlLocation.Attributes.GetNamedItem("X").Value);
            element.PosY = int.Parse(xmlLocation.Attributes.GetNamedItem("Y").Value);
            var xmlSize = xmlElement["Size"];
            element.Width = int.Parse(xmlSize.Attributes.GetNamedItem("Width").Value);
            element.Height = int.Parse(xmlSize.Attributes.GetNamedItem("Height").Value);
            var xmlScale = xmlElement["Scale"];
            element.ScaleX = Utility.ParseDouble(xmlScale.Attributes.GetNamedItem("X").Value, 1);
            element.ScaleY = Utility.ParseDouble(xmlScale.Attributes.GetNamedItem("Y").Value, 1);
        }

        #region CZG2 editor

        public void LogicElementFsNameChanged(object sender, CzgElementEventArgs<ICzgElement> e) {

            var index = _t200.Config.LogicElements.IndexOf(e.Element as CzgLogicElement2);
            if (index != -1) {
                // Elements store the index as a decimal string, so configuration index 3 matches
                // LogicElementIndex "3".
                var LSE = Elements.FirstOrDefault(el => el.LogicElementIndex == index.ToString());
                var czgElement = e.Element as CzgLogicElement2;
                // Nothing is flagged when the scheme name already equals the new name.
                if (LSE != null && czgElement != null && !string.Equals(LSE.LogicSchemeName, czgElement.Name)) {
                    LSE.IsChangedName = czgElement.Name_Param.IsChanged;
                    HasElementChanged = true;
                }
            }
        }

        /// <summary>
        /// Binding with czg2 logic elements in configuration
        /// </summary>
        /// <param name="cfg2">The czg2 configuration.</param>
        public void BindingWithCzgLogicElements(CzgConfig2 cfg2) {
            // Slow-logic schemes resolve against the CP list, all others against the regular logic
            // list.
            CzgLogicElementsList2 list = IsSlowLogic
                ? cfg2.LogicElementsCP
                : cfg2.LogicElements;

            foreach (var logicSchemeElement in Elements.Where(e => e.LogicElementIndex != null)) {
                // A non-numeric index makes Convert.ToInt32 throw a FormatException.
                var index = Convert.ToInt32(logicSchemeElement.LogicElementIndex);
                if (list.Count <= index)
                    continue;

                logicSchemeElement.CzgElement = list[index];
            }
        }
        #endregion
    }
}
