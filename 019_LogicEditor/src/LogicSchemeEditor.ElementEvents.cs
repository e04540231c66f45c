/*
 * Indexes the connectors of the scheme and its subschemes by buffer, address and mask, raises
 * events when elements are added, removed or changed, and decides which elements may be placed
 * into the current logic. ElementsCanBeAddedIntoLogic runs a chain of checks. Some failures abort
 * at once. Others, when editElements is set, only filter the offending elements out, and the last
 * message stays in errorMsg even though true is returned. Closing the form unregisters a subscheme
 * editor from its parent or offers to save a top-level scheme. It then clears the undo and redo
 * buffers, leaves emulation and saves the settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using WeifenLuo.WinFormsUI.Docking;

namespace LogicEditor
{
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        /// <summary>
        /// Builds a three-level index from buffer code to address to mask to the list of
        /// connectors. For example, a connector with address 10 and mask 4 in buffer B lands in
        /// m_LogicMemoryMap[B][10][4]. The map is created once and filled by appending.
        /// </summary>
        void UpdateLogicMemoryMap()
        {
            if (m_LogicMemoryMap == null)
                m_LogicMemoryMap = new Dictionary<LogicBufferType, Dictionary<int, Dictionary<long, List<BlockConnector>>>>();

            foreach (var c in GetSchemeElementConnectors())
            {
                // The cast requires every connector returned by GetSchemeElementConnectors to be a
                // PrimConnector; any other type throws InvalidCastException.
                var prim = (PrimConnector) c;
                var buf_code = prim.BufferCode;
                var addr = c.GetAddress(0);
                var msk = prim.GetMask();

                // Each level is created on first use, so the chained indexers below never hit a
                // missing key.
                if (!m_LogicMemoryMap.ContainsKey(buf_code))
                    m_LogicMemoryMap.Add(buf_code, new Dictionary<int, Dictionary<long, List<BlockConnector>>>());

                if (!m_LogicMemoryMap[buf_code].ContainsKey(addr))
                    m_LogicMemoryMap[buf_code].Add(addr, new Dictionary<long, List<BlockConnector>>());

                if (!m_LogicMemoryMap[buf_code][addr].ContainsKey(msk))
                    m_LogicMemoryMap[buf_code][addr].Add(msk, new List<BlockConnector>());

                m_LogicMemoryMap[buf_code][addr][msk].Add(c);
            }

        }

        /// <summary>
        /// Collects the connectors of every LogicalElement at this level. For an element with a
        /// subscheme, it adds the connectors of the LogicalElements directly inside that subscheme.
        /// Union also drops connectors that compare equal.
        /// </summary>
        IEnumerable<BlockConnector> GetSchemeElementConnectors()
        {
            return Elements
                .OfType<LogicalElement>()
                .SelectMany(item => Commons.GetConnectors(item).Cast<BlockConnector>().Union(item.Subscheme != null
                    ? ((LogicScheme) item.Subscheme).Elements.OfType<LogicalElement>().SelectMany(Commons.GetConnectors).Cast<BlockConnector>()
                    : Enumerable.Empty<BlockConnector>()));
        }
        
        public event LogicElementEventHandler ElementAdded;

        protected virtual void OnElementAdded(LogicSchemeObject element)
        {
            ElementAdded?.Invoke(this, element);
        }
        
        public event LogicElementEventHandler ElementRemoved;

        protected virtual void OnElementRemoved(LogicSchemeObject element)
        {
            ElementRemoved?.Invoke(this, element);
        }
        
        public event LogicElementEventHandler ElementPropertiesChanged;

        public virtual void OnElementPropertiesChanged(LogicSchemeObject element)
        {
            ElementPropertiesChanged?.Invoke(this, element);
        }
        
        /// <summary>
        /// Pre-add hook. The accept flag is passed by ref so an override can veto the add; the base
        /// leaves it unchanged.
        /// </summary>
        protected virtual void OnLogicSchemeElementAdding(LogicSchemeObject element, ref bool accept)
        {

        }

        /// <summary>
        /// Before a user element is removed, closes any open editor on its subscheme and clears the
        /// reference, so the subscheme no longer points at a closed form. The accept flag is left
        /// unchanged.
        /// </summary>
        protected virtual void OnElementRemoving(LogicSchemeObject element, ref bool accept)
        {
            if (element is UserLogicalElement ure && ure.Subscheme?.SchemeEditor != null)
            {
                ure.Subscheme.SchemeEditor.Close();
                ure.Subscheme.SchemeEditor = null;
            }
        }

        protected virtual void OnProtectLogicElementChanged(ProtectElement pe)
        {
            
        }

        protected virtual void OnMatrixInputsPropertiesChanged()
        {
            
        }

        protected virtual void OnSlowLogicInputsLabelsChanged()
        {
            
        }

        /// <summary>
        /// Window title is the resource format filled with the file name, without its directory.
        /// </summary>
        void OnFileNameChanged()
        {
            Text = string.Format(Properties.Resources.LogicSchemeEditor_Схема, Path.GetFileName(FileName));
        }

        /// <summary>
        /// ToList makes a snapshot, so later changes to Elements do not affect what callers
        /// iterate.
        /// </summary>
        IEnumerable<LogicSchemeElement> GetFlexLogicElements()
        {
            return Elements.Where(elem => elem.IsFlex).ToList();
        }

        /// <summary>
        /// Recursive check. A user element is addable only if every border element in its subscheme
        /// shares at least one Belonging bit with logicType; nested user elements are checked the
        /// same way. For example, Belonging 0b01 with logicType 0b10 gives 0, so the result is
        /// false. A null element gives false, and an empty subscheme gives true because All on an
        /// empty sequence is true.
        /// </summary>
        static bool CanAddUserElement(UserLogicalElement userElement, LogicType logicType)
        {
            if (userElement == null) return false;
            return userElement.Subscheme.Elements.OfType<BoxBorderLogicalElement>().All(element =>
            {
                if (element is UserLogicalElement ue) return CanAddUserElement(ue, logicType);
                return (element.Belonging & logicType) != 0;
            });
        }

        protected virtual bool ElementsCanBeAddedIntoLogic(IList<LogicSchemeElement> elements, out string errorMsg, out List<LogicSchemeElement> newElements, bool editElements = false, bool considerLogicType = false)
        {
            errorMsg = string.Empty;
            newElements = new List<LogicSchemeElement>();
            // A logic-type mismatch is rejected only when the config is a CzgConfig2 that supports
            // slow logic; otherwise mismatching elements pass this check.
            if (considerLogicType && (elements.Any(e => (e.Belonging & LogicType) == 0) || elements.OfType<UserLogicalElement>().Any(ue => !CanAddUserElement(ue, LogicType))) && czgConfig is CzgConfig2 cc2 && cc2.SlowLogicSupported())
            {
                errorMsg = ElementsNotSupportedStr;
                return false;
            }

            // Elements whose ConfigVersion is newer than the config's version, or than the
            // editor's own ConfigVersion when there is no config, are rejected even when
            // editElements is set.
            if (elements.OfType<RealLogicSchemeElement>().Any(e => e.ConfigVersion > (czgConfig?.CzgVersion ?? ConfigVersion)))
            {
                errorMsg = ElementsNotSupportedStr;
                return false;
            }

            // Licence-based restrictions apply only in user rights mode.
            if (Commons.AppFormMode == FormRightsMode.User)
            {
                var isAllGeneratorVersion = License == CzgGeneratorLicense.All;
                if (Mode == SchemeMode.SubSystem)
                {
                    if (LogicSchemeVersion < LogicSchemeVersion.Logic3V4)
                    {
                        errorMsg = Properties.Resources.LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Изменение_подсхемы_запрещено_политикой_ограничения_функциональности_;
                        return false;
                    }

                    // Editing a user element's subscheme allows only the types listed in
                    // ElementCanBeAddedIntoUserElementSubscheme. With editElements set, the list
                    // is narrowed and checking continues.
                    if (SchemeParentElement is UserLogicalElement && elements.Any(x => !ElementCanBeAddedIntoUserElementSubscheme(x, isAllGeneratorVersion)))
                    {
                        errorMsg = Properties.Resources.LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Подсхемой_пользовательского_элемента_не_поддерживаются_некоторые_добавляемые_элементы;
                        if (!editElements)
                            return false;
                        elements = elements.Where(x => ElementCanBeAddedIntoUserElementSubscheme(x, true)).ToList();
                    }
                }

                if (elements.Any(x => ElementCanBeAddedFromCzgOnly(x, isAllGeneratorVersion)))
                {
                    errorMsg = Properties.Resources.LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Добавление_некоторых_выбранных_элементов_запрещено_политикой_ограничения_функциональности_;
                    if (!editElements)
                        return false;
                    elements = elements.Where(x => !ElementCanBeAddedFromCzgOnly(x, isAllGeneratorVersion)).ToList();
                }
            }

            // InOutElements are allowed only in subschemes; in other modes they are rejected or
            // filtered out.
            if (elements.OfType<InOutElement>().Any() && Mode != SchemeMode.SubSystem)
            {
                errorMsg = Properties.Resources.LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Добавление_некоторых_выбранных_элементов_возможно_только_в_подсхемах_;
                if (!editElements)
                    return false;
                elements = elements.Where(x => !(x is InOutElement)).ToList();
            }

            // At most one RxKTS reception chain may exist. If both the incoming set and the scheme
            // already hold one, the whole add is rejected without filtering.
            if (elements.OfType<ReceptionChain>().Any(item => item.ReceptionChainElement == ReceptionChainElementType.RxKTS) &&
                Elements.OfType<ReceptionChain>().Any(item => item.ReceptionChainElement == ReceptionChainElementType.RxKTS))
            {
                errorMsg = Properties.Resources.LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Добавление_выбранных_элементов_запрещено__элемент__Приемные_цепи__уже_существует_;
                return false;
            }
            // FunctionalBlockElements are blocked for configs older than the given version. The
            // check is skipped when there is no config.
            if (CZGConfig != null
                && CZGConfig.CzgVersion < (CZGVersion) "4.5.0.2" 
                && elements.Any(x => x is FunctionalBlockElement))
            {
                errorMsg = Properties.Resources.LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Добавление_некоторых_выбранных_элементов_запрещено_политикой_ограничения_функциональности_;
                if (!editElements)
                    return false;
                elements = elements.Where(x => !(x is FunctionalBlockElement)).ToList();
            }

            // Only in editing mode does newElements receive the filtered list; otherwise it stays
            // empty.
            if (editElements) newElements = (List<LogicSchemeElement>)elements;

            return true;
        }

        /// <summary>
        /// Whitelist for user-element subschemes. FunctionalBlockElement is excluded even though it
        /// is a LogicalFunction, and ProtectElement is admitted only when isCanProtectAdded is
        /// true.
        /// </summary>
        static bool ElementCanBeAddedIntoUserElementSubscheme(LogicSchemeElement element, bool isCanProtectAdded = true)
        {
            return (element is InOutElement || (element is LogicalFunction && !(element is FunctionalBlockElement))
                || element is ComplexLine || element is Graph.LogicElements.PulseGenerator || element is UserLogicalElement)
                || (element is ProtectElement && isCanProtectAdded);
        }

        /// <summary>
        /// Pushes subscheme changes up. The parent element rebuilds its connectors from this
        /// subscheme; this step is skipped when there is no parent element. The parent editor then
        /// deletes unused lines, copies the changed flag and redraws.
        /// </summary>
        void UpdateSubschemeParentElement()
        {
            ((BoxBorderLogicalElement) (object) SchemeParentElement)?.UpdateConnectorsFromSubscheme();
            
            if (ParentSchemeEditor != null)
            {
                ParentSchemeEditor.LogicScheme.DeleteUnusedLines();
                ParentSchemeEditor.SchemeChanged = SchemeChanged;
                ParentSchemeEditor.UpdateSchemeView();
            }
        }

        void ElementEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_schemeMode == SchemeMode.SubSystem)
            {
                if (ParentSchemeEditor != null)
                {
                    // Drops this editor from the parent's registry, which is keyed by the parent
                    // element, and refreshes the parent view.
                    ParentSchemeEditor._elementSubschemeEditors.Remove(SchemeParentElement);
                    ParentSchemeEditor.UpdateSchemeView();
                }
            }
            else if (_schemeMode == SchemeMode.Scheme || _schemeMode == SchemeMode.None)
            {
                if (SchemeChanged)
                {
                    // Save-as runs only on Yes. Closing goes ahead either way because e.Cancel is
                    // never set.
                    if (!NotAskOnClose)
                        if (MessageBox.Show(Properties.Resources.LogicSchemeEditor_Logic_Scheme_has_been_changed,
                                Properties.Resources.LogicSchemeEditor_Logic_Attention,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            toolStripMenuItemSaveElement_Click(toolStripMenuItemSaveSchemeAs, EventArgs.Empty);
                }
            }

            _undoBuffer.Clear();
            _redoBuffer.Clear();

            // Emulation is switched off by simulating the menu click, and only for editors that
            // are not subscheme editors.
            if (InEmulationMode && Mode != SchemeMode.SubSystem)
                toolStripMenuItemEmulationMode_Click(toolStripMenuItemEmulationMode, EventArgs.Empty);

            _drawBuffer?.Dispose();

            Properties.Settings.Default.Save();
        }

        void ElementEditor_Shown(object sender, EventArgs e)
        {
            // The canvas is set before the bounds are recomputed.
            SetCurrentElementEditorCanvas();
            RecomputeBoundsUsedByLogicSchemeElements();
        }
    }
}
