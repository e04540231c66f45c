/*
 * Serves as the document view for a logic subscheme: a LogicSchemeEditor that also acts as an
 * ICzgDocumentView. Setup chains from Initialize(document) to Initialize(config) to the
 * OnInitialized hook, leaving the config and document in fields that the properties expose. Add
 * and remove commands are mirrored into CzgConfig2.LogicElements, and the flex-logic library form
 * is refreshed with the parent editor's trigger counts. OnLogicSchemeElementAdding decides which
 * elements may go into the subscheme. The rules differ for legacy CZGConfig, for subschemes under
 * a flex parent, and for ordinary subschemes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Data;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;
using LogicEditor;
using LogicEditor.Graph.LogicElements;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Форма-представление подсхемы логики.
    /// </summary>
    public partial class SubSystemLogicViewForm : LogicSchemeEditor, ICzgDocumentView
    {
        /// <summary>
        /// Returned by the CZGConfig property below, which hides the base class member, so code in
        /// this class reads this field rather than the base value.
        /// </summary>
        private CZGLib.CZG.ICzgConfig m_CZGConfig;
        private CzgDocumentBase m_CZGDocument;

        public SubSystemLogicViewForm(LogicType lt)
        {
            // Only the logic type is set here. Config-dependent members stay null until one of the
            // Initialize overloads runs.
            base.LogicType = lt;
        }

        public void Initialize(CZGLib.CZG.ICzgConfig czgConfig)
        {
            if (czgConfig == null)
                throw new ArgumentNullException("czgConfig");

            m_CZGConfig = czgConfig;
            // The base receives the same object only when it is a CzgConfigBase. Otherwise the
            // base gets null, while m_CZGConfig still holds the config.
            base.CZGConfig = czgConfig as CzgConfigBase;
            // Called last, so overrides see both config fields already assigned.
            OnInitialized();
        }

        public void Initialize(CZGLib.CZG.ICzgConfig czgConfig, CzgCommandManager commandManager)
        {
            Initialize(czgConfig);
        }

        public void Initialize(ICzgDocument czgDoc)
        {
            if (czgDoc == null)
                throw new ArgumentNullException("czgDoc");

            // Stored before the config is initialized so that OnInitialized overrides can read
            // CzgDocument. The direct cast throws InvalidCastException for any other ICzgDocument
            // type.
            m_CZGDocument = (CzgDocumentBase)czgDoc;
            Initialize(m_CZGDocument.CzgConfig);
        }

        /// <summary>
        /// Вызывается по окончании инициализации представления.
        /// Здесь производится доинициализация конкретного представления под соответствующий тип схемы.
        /// </summary>
        protected virtual void OnInitialized()
        { }

        public FormAllows Allows
        {
            get;
            set;
        }

        public bool Is4511LicenseMap
        {
            get { return CZGConfig?.CzgVersion >= (CZGVersion)"4.5.1.1"; }
        }

        public HostApplicationType HostApplicationType
        {
            get;
            set;
        }

        public CZGLib.CZG.ICzgConfig CZGConfig
        {
            get { return m_CZGConfig; }
        }

        public CzgDocumentBase CzgDocument
        {
            get { return m_CZGDocument; }
        }

        public virtual void UpdateView()
        { }

        public virtual bool IsCzgCommandsTemplateRealized
        {
            get { return false; }
        }

        public string ViewName
        {
            get { return Properties.Resources.SubSystemLogicViewForm_ViewName_Подсхема_логики; }
        }

        public void WireCzgEvents()
        { }

        public void UnwireCzgEvents()
        { }

        ICzgDocument ICzgDocumentView.CzgDocument
        {
            get { return CzgDocument; }
        }

        public ViewType ViewType
        {
            // Converts the runtime type, so a derived form reports its own ViewType rather than
            // this class's.
            get { return (ViewType)GetType(); }
        }

        public override void OnElementPropertiesChanged(LogicSchemeObject element)
        {
            // Forwards property edits to the enclosing scheme editor so it can react to changes
            // made inside the subscheme.
            if (ParentSchemeEditor != null)
                ParentSchemeEditor.OnElementPropertiesChanged(element);
        }

        protected override void AddElementsIntoLogicSchemeCommand_Executing(IList<LogicSchemeElement> addingElements)
        {
            var czgConfig2 = CZGConfig as CzgConfig2;
            if (czgConfig2 != null)
            {
                try
                {
                    // Batching brackets both the base add and the config additions. The finally
                    // block closes the batch even if either step throws.
                    czgConfig2.LogicElements.BeginBatchChanging();

                    base.AddElementsIntoLogicSchemeCommand_Executing(addingElements);

                    // Non-flex and flex elements go to separate config routines, both with an
                    // empty string as the second argument.
                    AddDynamicLogicElementsToConfig(addingElements.Where(elem => !elem.IsFlex), "");
                    AddDynamicFlexLogicElementsToConfig(addingElements.Where(elem => elem.IsFlex), "");
                }
                finally
                {
                    czgConfig2.LogicElements.EndBatchChanging();
                }
            }

            // обновляем вью перечня флекс-входов   
            if (m_CZGDocument != null && m_CZGDocument.HostApplication != null)
            {
                FlexLogicLibraryForm flexLogicLibraryForm = m_CZGDocument.HostApplication.FlexLogicLibraryForm;
                if ((flexLogicLibraryForm != null) && (ParentSchemeEditor != null))
                    flexLogicLibraryForm.UpdateView(ParentSchemeEditor.GetFlexRTriggersCount(), ParentSchemeEditor.GetFlexFTriggersCount());
            }
        }

        protected override void RemoveSelectedElementsCommand_Executing(IList<LogicSchemeElement> removingElements)
        {
            // Scheme elements are mapped to their linked config elements. Anything that is not a
            // LogicalElement, or has no CzgLogicalElement, is ignored.
            var removingLogicElements = removingElements.OfType<LogicalElement>()
                                                        .Select(item => item.CzgLogicalElement)
                                                        .Where(item => item != null)
                                                        .ToList();

            var removingLogicElem = removingLogicElements.Where(elem => !elem.IsFlex).ToList();
            var removingLogicFlexElem = removingLogicElements.Where(elem => elem.IsFlex).ToList();

            base.RemoveSelectedElementsCommand_Executing(removingElements);

            var czgConfig2 = CZGConfig as CzgConfig2;
            if (czgConfig2 != null)
            {
                foreach (var usrElem in removingElements.OfType<UserLogicalElement>())
                {
                    // For a user element, the config elements come from all LogicalElements that
                    // GetAllElementsOfType finds in its subscheme, so removing the user element
                    // also cleans up its contents.
                    var subElementsToRemove = GetAllElementsOfType<LogicalElement>(usrElem.Subscheme.Elements)
                                                                           .Select(item => item.CzgLogicalElement)
                                                                           .Where(item => item != null)
                                                                           .ToList();
                    var removingLogicElem1 = subElementsToRemove.Where(elem => !elem.IsFlex).ToList();
                    var removingLogicFlexElem1 = subElementsToRemove.Where(elem => elem.IsFlex).ToList();

                    // Flex elements stay in LogicElements and are only flagged as no longer used
                    // in flex logic. Only non-flex ones are removed from the list.
                    removingLogicFlexElem1.ForEach(flexElem => flexElem.IsUseInFlexLogic = false);
                    czgConfig2.LogicElements.RemoveAll(removingLogicElem1.Contains);
                }
                
                removingLogicFlexElem.ForEach(flexElem => flexElem.IsUseInFlexLogic = false);
                czgConfig2.LogicElements.RemoveAll(removingLogicElem.Contains);

                // обновляем вью перечня флекс-входов   
                if (m_CZGDocument != null && m_CZGDocument.HostApplication != null)
                {
                    FlexLogicLibraryForm flexLogicLibraryForm = m_CZGDocument.HostApplication.FlexLogicLibraryForm;
                    if ((flexLogicLibraryForm != null) && (ParentSchemeEditor != null))
                        flexLogicLibraryForm.UpdateView(ParentSchemeEditor.GetFlexRTriggersCount(), ParentSchemeEditor.GetFlexFTriggersCount());
                }
            }
        }

        protected override void OnLogicSchemeElementAdding(LogicSchemeObject element, ref bool accept)
        {
            // The base decides first. The legacy rule below can then veto, and in the flex case
            // the result replaces the base decision.
            base.OnLogicSchemeElementAdding(element, ref accept);

            // With a legacy CZGConfig, DT elements and program linings are always refused.
            if (CZGConfig is CZGConfig && ((element is DTElement) || (element is LogicEditor.Graph.LogicElements.ProgramLining)))
            {
                accept = false;
            }
            else
            {
                var realLogicSchemeElement = element as RealLogicSchemeElement;
                if (SchemeParentElement != null && SchemeParentElement.IsFlex)
                {
                    var logicalFunction = element as CommonElement;
                    // Under a flex parent, an InOutElement is always accepted. Any other element
                    // must pass all three checks: it is either non-real or CanUseInFlex; it is
                    // either not a CommonElement or one of the listed types; and it is not a
                    // constant, one-vibrator or XOR element. For example, a non-real CommonElement
                    // of type RSTrigger passes, while an XorElement is refused.
                    accept = ((realLogicSchemeElement == null || realLogicSchemeElement.CanUseInFlex) &&
                               (logicalFunction == null ||
                                logicalFunction.CommonElementType == CommonElementType.Impulse ||
                                logicalFunction.CommonElementType == CommonElementType.TimerOperandMemory ||
                                logicalFunction.CommonElementType == CommonElementType.TimerOperatorWaiting ||
                                logicalFunction.CommonElementType == CommonElementType.LineWaiting ||
                                logicalFunction.CommonElementType == CommonElementType.Max ||
                                logicalFunction.CommonElementType == CommonElementType.OneVibr ||
                                logicalFunction.CommonElementType == CommonElementType.RSTrigger ||
                                logicalFunction.CommonElementType == CommonElementType.EqualsMultiC ||
                                logicalFunction.CommonElementType == CommonElementType.STrig) &&
                                (!(element is LogicalConstantElement) && !(element is OneVibrElement) && !(element is XorElement))) ||
                               (element is InOutElement);
                }
                else
                    accept = accept && SchemeEditorState != LogicSchemeEditorState.OnlyUsedOnlineElements &&
                             realLogicSchemeElement != null && !realLogicSchemeElement.CanUseInFlex;
            }
        }

        /// <summary>
        /// These explicit interface members forward to the base editor's license, Show and Close.
        /// </summary>
        CzgGeneratorLicense ICzgDocumentView.License
        {
            get { return base.License; }
        }

        void ICzgDocumentView.Show(DockPanel documentViewContainer)
        {
            base.Show(documentViewContainer);
        }

        void ICzgDocumentView.Close()
        {
            base.Close();
        }
    }
}
