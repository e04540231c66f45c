using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.Common;
using Melrevio.UUtils;
using Syrotec.AltFXtension;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using WeifenLuo.WinFormsUI.Docking;

namespace LogicEditor
{
    /// <summary>
    /// View of Editor Logic Schemes.
    /// </summary>
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        /// <summary>
        /// Гибкие входы матричных входов.
        /// </summary>
        public FlexMatrixInputs GetFlexMatrixInputs()
        {
            // This is the only lookup here that tolerates a null Elements. The others throw in
            // that case.
            return Elements?.OfType<FlexMatrixInputs>().FirstOrDefault(mi => mi.IsFlex);
        }

        /// <summary>
        /// Цепи приема полученные от РЗП.
        /// </summary>
        /// <returns>Цепи приема</returns>
        public ReceptionChain GetReceptCircuitsElement()
        {
            return Elements.OfType<ReceptionChain>().FirstOrDefault(recepChain => recepChain.ReceptionChainElement == ReceptionChainElementType.Reception);
        }

        /// <summary>
        /// Групповые выходы.
        /// </summary>
        /// <returns>Групповые выходы</returns>
        public IList<ReceptionChain> GetMatrixOutputsElements()
        {
            return Elements.OfType<ReceptionChain>().Where(receptChain => receptChain.ReceptionChainElement == ReceptionChainElementType.MatrixOutput).ToList();
        }

        /// <summary>
        /// Групповой выход.
        /// </summary>
        /// <returns>Групповые выходы</returns>
        public ReceptionChain GetMatrixOutputsElement()
        {
            return Elements.OfType<ReceptionChain>().FirstOrDefault(recepChain => recepChain.ReceptionChainElement == ReceptionChainElementType.MatrixOutput);
        }

        /// <summary>
        /// Сборка сигналов из ядра на передачу в АРМ.
        /// </summary>
        /// <returns>Сборка сигналов из ядра на передачу в АРМ</returns>
        public ReceptionChain GetSignalsFromCPElement()
        {
            return Elements.OfType<ReceptionChain>().FirstOrDefault(recepChain => recepChain.ReceptionChainElement == ReceptionChainElementType.SignalsFromCP);
        }

        /// <summary>
        /// Групповой выход гибкого матричного входа.
        /// </summary>
        /// <returns>Групповой выход гибкого матричного входа</returns>
        public ReceptionChain GetFlexMatrixOutputsElement()
        {
            return Elements.OfType<ReceptionChain>().FirstOrDefault(recepChain => recepChain.ReceptionChainElement == ReceptionChainElementType.FlexMatrixOutput);
        }

        /// <summary>
        /// Элемент входов/выходов защит.
        /// </summary>
        /// <returns>Входы/выходы защит</returns>
        public ReceptionChain GetProtectsInOutElement()
        {
            return Elements.OfType<ReceptionChain>().FirstOrDefault(recepChain => recepChain.ReceptionChainElement == ReceptionChainElementType.ProtectInOut);
        }

        /// <summary>
        /// Примеры UserBuffer_Output.
        /// </summary>
        /// <returns>Примеры UserBuffer_Output</returns>
        public ReceptionChain GetUserBufferElement()
        {
            return Elements.OfType<ReceptionChain>().FirstOrDefault(recepChain => recepChain.ReceptionChainElement == ReceptionChainElementType.UserBuffer);
        }

        /// <summary>
        /// Получить все динамические элементы неэнергонезависимые (копируются и переносятся при копирования объединения схем)
        /// </summary>
        public IEnumerable<LogicSchemeElement> GetDynamicElements()
        {
            // Walks elements recursively from LogicScheme.Elements, not from Elements, so nested
            // subscheme elements are included.
            return GetAllElementsOfType<LogicalElement>(LogicScheme.Elements).Where(element =>
                   element is DTElement || element is Graph.LogicElements.ProgramLining || element is CounterElement ||
                   element is Graph.LogicElements.MonostableConstant || element is MonostableConstantInterrupted || element is Graph.LogicElements.ChRom ||
                   element is Graph.LogicElements.PulseGenerator);
        }

        /// <summary>
        /// Получить элемент схемы по его имени.
        /// </summary>
        /// <param name="name">Имя элемента.</param>
        /// <returns>Найденный элемент или null если не найден.</returns>
        public LogicSchemeObject GetLogicElementByName(string name)
        {
            // The element name is trimmed and upper-cased, but the argument is compared unchanged
            // and ordinally. Callers must therefore pass a name that is already trimmed and
            // upper-case, or nothing will match.
            return Elements.FirstOrDefault(prim => string.CompareOrdinal(prim.Name.Trim().ToUpper(), name) == 0);
        }

        /// <summary>
        /// Получить список элементов схемы по маске его имени.
        /// </summary>
        /// <param name="name">Маска имени элемента.</param>
        /// <param name="fullParity">Точное совпадение</param>
        /// <returns>Найденные элементы или пустой список если не найдено.</returns>
        public List<LogicSchemeObject> GetListLogicElementsByName(string name, bool fullParity = false)
        {
            // A partial match is an ordinal substring test on upper-cased text, so an empty or
            // blank mask matches every element.
            return Elements.Where(prim => fullParity
                ? prim.Name.ToUpper() == name.Trim().ToUpper()
                : prim.Name.ToUpper().IndexOf(name.Trim().ToUpper(), StringComparison.Ordinal) >= 0
                ).Cast<LogicSchemeObject>().ToList();
        }

        /// <summary>
        /// Builds the next free label for a pasted port. A trailing "_&lt;number&gt;" is cut off
        /// first, then one more than the highest numeric suffix among ports whose labels start with
        /// the base plus "_" is taken. Example: with TON_1 and TON_4 present, "TON_2" gives
        /// "TON_5". With no such ports the result is "TON_1".
        /// </summary>
        public string GetPrefixLabelByLabel(string label, List<LogicSchemeElement> pasteElements)
        {
            int cnt;
            var indl = label.IndexOf("_", StringComparison.CurrentCulture);
            // The label is cut only when it has text before the underscore and the rest is a whole
            // number. "A_B" and "_5" are kept as they are.
            if (indl > 0)
                if (int.TryParse(label.Remove(0, indl + 1), out cnt))
                    label = label.Substring(0, indl);
            // Pasted elements are included so that a batch of pasted ports does not get labels
            // that collide with each other.
            var all =
                //элемент + выделенные (для вставки) элементы
                Elements.Concat(pasteElements).
                    OfType<LogicalElement>().
                    SelectMany(elem => elem.Inputs.Concat(elem.Outputs)).
                    Where(elem=>elem.Label.Trim().StartsWith(label.Trim() + "_")).
                    ToList();
            var lblInt = 1;
            if (all.Any())
                lblInt = all.Max(elem => int.TryParse(elem.Label.Trim().Remove(0, label.Trim().Length + 1), out cnt) ? cnt + 1 : 1);
            return label + "_" + lblInt;
        }

        /// <summary>
        /// Получить первый попавшийся по имени вход/выход не важно какого элемента.
        /// </summary>
        /// <param name="label">Аппаратное имя вход/выхода.</param>
        /// <returns>Найденный по имени вход/выход или null.</returns>
        public BlockConnector GetBlockConnectorByLabel(string label)
        {
            var allIo = Elements.
                OfType<LogicalElement>().
                SelectMany(elem => elem.Inputs.Concat(elem.Outputs));

            // Unlike the mask search, this comparison is case-insensitive under the current
            // culture and trims both sides. The first port in element order wins when labels are
            // duplicated.
            return allIo.FirstOrDefault(elem => string.Equals(elem.Label.Trim(), label.Trim(), StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Получить все вхы или выхы подходящие под маску имени.
        /// </summary>
        /// <param name="label">Маска аппаратного имени вход/выхода.</param>
        /// <param name="fullParity">Точное совпадение</param>
        /// <returns>Найденные по маске входы/выходы или пустой список.</returns>
        public List<BlockConnector> GetBlockConnectorsByLabelMask(string label, bool fullParity = false)
        {
            label = label.Trim().ToUpper();
            var connectors = new List<BlockConnector>();
            Elements.OfType<LogicalElement>().
                Each(elem => connectors.AddRange(elem.Inputs.Concat(elem.Outputs)));

            return connectors.Where(elem => fullParity
                ? elem.Label.Trim().ToUpper() == label
                : elem.Label.Trim().ToUpper().IndexOf(label, StringComparison.Ordinal) >= 0
                ).ToList();
        }

        public List<BlockConnector> GetNotConnectedInputs()
        {
            var connectors = new List<BlockConnector>();
            Elements.OfType<LogicalElement>().
                Each(elem => connectors.AddRange(elem.Inputs.Where(c => !c.Connected)));
            Elements.OfType<UserLogicalElement>().Each(ue =>
            {
                // The subscheme is checked only one level deep. Nested user elements inside it are
                // checked only as plain LogicalElement inputs.
                if (
                    !((LogicalElement)ue).Subscheme.Elements.OfType<LogicalElement>()
                        .Any(e => e.Inputs.Any(i => !i.Connected)))
                    return;
                var outPrim = ((LogicalElement)ue).Outputs?.FirstOrDefault();
                if (outPrim != null)
                    connectors.Add(outPrim);
            });
            return connectors.Distinct().ToList();
        }

        /// <summary>
        /// Получить выходной порт связанный с линией в комплексной линии.
        /// </summary>
        /// <param name="line">Комплексная линия линии.</param>
        /// <returns>Выходной порт или null.</returns>
        public BlockConnector GetOutputConnectorByComplexLine(ComplexLine line)
        {
            var outputs = Elements.Where(elem => elem is LogicalElement).
                SelectMany(elem => ((LogicalElement)elem).Outputs).ToList();

            // Ports are matched to the line by equal bounds, not by reference. The IsFlex check
            // keeps flex and non-flex ports with coinciding geometry apart. Disabled connections
            // are skipped.
            var outputConn =
                outputs.FirstOrDefault(connect =>
                    connect.ConnectedLine != null && !connect.ConnectionDisabled
                    && connect.ConnectedLine.Bounds.Equals(line.Bounds)
                    && connect.Parent.IsFlex == line.IsFlex);
            return outputConn;
        }

        /// <summary>
        /// Получить входной порт связанный с линией в комплексной линии.
        /// </summary>
        /// <param name="line">Комплексная линия линии.</param>
        /// <returns>Входной порт или null.</returns>
        public BlockConnector GetInputConnectorByComplexLine(ComplexLine line)
        {
            var inputs = Elements.Where(elem => elem is LogicalElement).
                SelectMany(elem => ((LogicalElement)elem).Inputs).ToList();

            var inputConn =
                inputs.FirstOrDefault(connect =>
                    connect.ConnectedLine != null && !connect.ConnectionDisabled 
                    && connect.ConnectedLine.Bounds.Equals(line.Bounds) 
                    && connect.Parent.IsFlex == line.IsFlex);
            return inputConn;
        }

        /// <summary>
        /// Получить список защит с графической отрисовкой объединений.
        /// </summary>
        /// <returns>Список элементов защит.</returns>
        protected virtual IEnumerable<ProtectElement> GetLibraryProtectElements(ProtectElement protectElement) 
        { return Elements.OfType<ProtectElement>().Where(prot => prot.CzgProtect != null && protectElement != prot); }

        /// <summary>
        /// Прокрутить скроллы окна редактора, чтобы вид был отцентрирован на элементе logicElement.
        /// </summary>
        /// <param name="logicElement">Элемент логической схемы.</param>
        public void ScrollToElement(LogicSchemeObject logicElement)
        {
            var pt = logicElement.GetAbsoluteLocation();
            // Element coordinates are unscaled scheme units and must match the zoomed canvas
            // before the panel offset is added.
            if (SchemeScaleFactor != 1)
            {
                pt.X = (int)(pt.X * SchemeScaleFactor);
                pt.Y = (int)(pt.Y * SchemeScaleFactor);
            }
            pt.Offset(panelCanvas.Location);
            // Shifts the target by half the viewport, toward the origin in the first half-screen
            // and away from it beyond, so that ScrollControlIntoView leaves the element roughly
            // centred rather than at an edge. Example: with a width of 800, an X of 1000 becomes
            // 1400.
            pt.X += (pt.X < pnScheme.Width / 2 ? -pnScheme.Width : pnScheme.Width) / 2;
            pt.Y += (pt.Y < pnScheme.Height / 2 ? -pnScheme.Height : pnScheme.Height) / 2;
            // A hidden temporary control serves as the scroll target, because
            // ScrollControlIntoView only accepts a control. The finally block always removes it,
            // even if scrolling throws.
            var tpControl = new Control { Visible = false };
            pnScheme.Controls.Add(tpControl);
            try
            {
                tpControl.Location = pt;
                tpControl.Size = logicElement.ScaledSize;
                pnScheme.ScrollControlIntoView(tpControl);
            }
            finally
            {
                pnScheme.Controls.Remove(tpControl);
            }
        }
        
        #region работа с отдельными схемами.

        /// <summary>
        /// Загрузить из файла lsf.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        public void LoadLSFScheme(string fileName, List<string> messages)
        {
            // The reported parameter name does not match the parameter.
            if (fileName == null) throw new ArgumentNullException("filename");
            if (!File.Exists(fileName)) throw new FileNotFoundException();
            var mls = new MainLogicScheme();
            mls.LoadLSFScheme(fileName);
            foreach (LogicSchemeElement element in mls.Elements)
            {
                element.ContextMenu = contextMenuStripBasePrimitive;
                element.BackColor = _schemeBackColor;
                element.Color = element is ComplexLine ? _schemeLineColor : _schemeElementColor;
                element.SetFont(_schemeCaptionFont, FontTarget.Caption);
                element.SetFont(_schemeConnectorFont, FontTarget.Connector);
                element.SetFont(_schemeBlockFont, FontTarget.Element);
                // Elements are detached from any canvas until the scheme is assigned and reloaded
                // below.
                element.SetCanvas(null);
                // Keeps the UI responsive during long loads. Re-entrant UI events can run while
                // the scheme is only partly prepared.
                Application.DoEvents();
            }

            // The legacy scheme is converted by saving it as XML beside the source file and
            // reading it back. The reload is what assigns the generated names, so these steps must
            // stay in this order. An existing XML file with that name is overwritten.
            LogicScheme = mls;
            ClearElementsSelection(false);
            SetSchemeProperties(SchemeProperties.All);

            //приводим FileName к виду XML схемы и сохраняем файл схемы
            FileName = Path.ChangeExtension(fileName, Features.XmlFileExtension);
            //сохраняем схему в файл 
            SaveSchemeToFile(FileName);
            //читаем схему из файла, но только для того, чтобы обновить имена элементов типа часы, программные проводки и д.р.
            LoadSchemeFromFile(FileName);
            //показывам кнопки undo redo paste
            SetGuiEnableds();
            UpdateSchemeView();
        }

        /// <summary>
        /// Загрузить из файла.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        /// <param name="logicModel">LogicFileModelInArh Модели надо пересоздать в обратном порядке иначе происходят ошибки</param>
        public void LoadSchemeFromFile(string fileName, LogicFileModel logicModel = null)
        {
            var mls = new MainLogicScheme();
            mls.Load(fileName, logicModel);
            LogicScheme = mls;
            FileName = fileName;
            // Loading a plain file drops any archive ownership left from an earlier load.
            OwnerProjectType = LogicSchemeOwnerProjectType.None;
            SetSchemeProperties(SchemeProperties.All);
            SetCurrentElementEditorCanvas();
            RecomputeBoundsUsedByLogicSchemeElements();
            UpdateSchemeView();
        }

        /// <summary>
        /// Загрузить схему из архива для контроллера присоединения.
        /// </summary>
        /// <param name="arhFileName">Имя файла.</param>
        /// <param name="logicModel">Модель лог файла.</param>
        public virtual void LoadCPSchemeFromArh(string arhFileName, LogicFileModel logicModel)
        {
            if (arhFileName == null) throw new ArgumentNullException("arhFileName");
            if (!File.Exists(arhFileName)) throw new FileNotFoundException();

            FileName = arhFileName;
            LogicFileModelInArh = logicModel;
            var mls = new MainLogicScheme();
            using (var arh = new ArhFile(FileName, ArhVersion.None))
            {
                // If the archive lacks the scheme file, nothing is loaded. FileName and
                // LogicFileModelInArh have already been replaced by then, but the old scheme
                // remains shown.
                if (arh.GetFiles(LogicFileModelInArh.SchemeFileName).ToArray().Length == 0)
                    return;
                var files = new Dictionary<LogicPart, string>();
                files.Add(LogicPart.LogicScheme, arh.GetFullFileName(LogicFileModelInArh.SchemeFileName));
                mls.Load(files);
                // A scheme loaded with dangling connectors is marked changed, so that the repaired
                // state gets saved.
                if (HasNotConnectedConnectors(mls))
                    SchemeChanged = true;
            }
            LogicScheme = mls;
            // Lines and label links are restored only after LogicScheme is assigned, because both
            // work on the current Elements.
            ConnectMixComplexLines();
            ConnectElementsByLabel();
            OwnerProjectType = LogicSchemeOwnerProjectType.Arh;
            SetSchemeProperties(SchemeProperties.All);
            SetCurrentElementEditorCanvas();
            // Elements without an owner type inherit the editor's LogicType, which keeps saved
            // ownership consistent.
            Elements.ForEach(e =>
                {
                    if (e.Belonging == LogicType.None)
                        e.Belonging = LogicType;
                });
            RecomputeBoundsUsedByLogicSchemeElements();
            UpdateSchemeView();
        }
        #endregion
    }
}
