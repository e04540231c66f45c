/*
 * Specializes the logic scheme editor for calculation blocks. The config constructor switches it
 * to calculation-block mode, and the factory loads elements, title and output restriction with the
 * change flag cleared. Adding elements first goes through the base check, then a set output
 * restriction allows at most one output element, whose signal type must match the restriction.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using LogicEditor;
using LogicEditor.Graph.LogicElements;

namespace Melrevio.CZGForms
{
    public partial class CalculationBlockEditor : LogicSchemeEditor
    {
        /// <summary>
        /// Ограничение по типу сигнала на выходном элементе (ошибка Io)
        /// </summary>
        private SchemeSignalType _outRestriction = SchemeSignalType.Undefined;

        public override LogicType LogicType { get; protected set; } = LogicType.Calculation;

        public CalculationBlockEditor()
        {
            InitializeComponent();
        }

        public CalculationBlockEditor(CzgConfig2 cfg)
            : this()
        {
            CZGConfig = cfg;
            Mode = SchemeMode.CalculationBlock;
        }

        /// <summary>Ограничение на выходной тип сигнала для элемента вычислительного блока</summary>
        /// <param name="sType"></param>
        public void SetOutRestriction(SchemeSignalType sType)
        {
            _outRestriction = sType;
        }

        protected override void UpdateTabTitle()
        {
            // Without a config the tab title is left unchanged.
            if (CZGConfig != null)
                TabText = Properties.Resources.CalculationBlock;
        }

        public static CalculationBlockEditor CreateCalcBlockEditor(List<LogicSchemeElement> schemeElements = null, CzgConfig2 config = null, string schemeName = "", SchemeSignalType _outRestriction = SchemeSignalType.Undefined) {
            var editor = new CalculationBlockEditor(config);
            if (schemeElements != null)
                editor.LogicScheme.Elements.AddRange(schemeElements);
            editor.TabText = schemeName;
            // Cleared after loading so the preloaded elements start out as unchanged.
            editor.SchemeChanged = false;
            editor._outRestriction = _outRestriction;
            return editor;
        }


        protected override bool ElementsCanBeAddedIntoLogic(IList<LogicSchemeElement> elements, out string errorMsg, out List<LogicSchemeElement> newElements, bool editElements = false, bool considerLogicType = false)
        {
                string msg;
                // The base check always runs with considerLogicType true. Its
                // ElementsNotSupportedStr and SubschemeElementsCantAddStr failures do not reject
                // here, because the rules below decide instead.
                var bres = base.ElementsCanBeAddedIntoLogic(elements, out msg, out newElements, editElements, true);
                if (!bres && msg != ElementsNotSupportedStr && msg != SubschemeElementsCantAddStr) {
                        errorMsg = msg;
                        return false;
                }
                var outs = elements.OfType<InOutElement>().Where(x => x.IsOut).ToList();
                // With a restriction, adding two outputs is refused, and so is adding any output
                // when the scheme already holds one.
                if (_outRestriction != SchemeSignalType.Undefined && (outs.Count > 1 || (Elements.OfType<InOutElement>().Any(x => x.IsOut) && outs.Any()))) {
                        errorMsg = Properties.Resources.CalculationBlockEditor_OnlyOneOutElement;
                        return false;
                }

                // Only the first output's connector type is compared, and a null connector counts
                // as a mismatch.
                if (_outRestriction != SchemeSignalType.Undefined && outs.Any() && outs.FirstOrDefault()?.Connector?.SignalType != _outRestriction) {
                        errorMsg = ElementsNotSupportedStr;
                        return false;
                }
                errorMsg = string.Empty;
                // The base result is replaced by the incoming elements as given.
                newElements = elements.ToList();
                return true;
          

        }
    }
}
