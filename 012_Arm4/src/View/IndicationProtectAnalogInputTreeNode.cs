/*
 * Tree node that edits one protection analog input indication. The constructor reads the current
 * phase, builds the list of phases the input offers and copies the measuring component. Edits to
 * the phase, the Russian and English names and the component go to the view model through
 * GetViewModelThatShouldBeAssigned, which then changes the wrapped measuring. Name getters show an
 * override parameter when it is non-empty, otherwise the measuring's own name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Protects;

namespace Arm4.View
{
    internal class IndicationProtectAnalogInputTreeNode : IndicationAnalogMeasuringTreeNode
    {
        #region Property

        /// <summary>
        /// Local copy of the selected phase, compared against in the setter to skip redundant
        /// view-model updates.
        /// </summary>
        private int _phaseIndex;

        public IndicationProtectAnalogInput IndicationProtectAnalogInput { get; private set; }

        public int PhaseIndex
        {
            get { return _phaseIndex; }
            set
            {
                // Re-selecting the same phase returns early, so the view model is only called for
                // real changes.
                if (value == _phaseIndex)
                    return;

                _phaseIndex = value;

                GetViewModelThatShouldBeAssigned().SetIndicationProtectAnalogInputPhase(IndicationProtectAnalogInput, value);
            }
        }

        public IList<ProtectInputPhaseItem> PhaseItems { get; set; }

        #endregion

        public IndicationProtectAnalogInputTreeNode(
            IndicationProtectAnalogInput indicationProtectAnalogInput,
            IndicationMeasuringsViewModel viewModel)
            : base(viewModel)
        {
            if (indicationProtectAnalogInput == null)
                throw new ArgumentNullException("indicationProtectAnalogInput");

            IndicationProtectAnalogInput = indicationProtectAnalogInput;

            var protectAnalogInput = indicationProtectAnalogInput.ProtectAnalogInput;
            // The constructor writes the backing field and not PhaseIndex, so building the node
            // does not send a phase change to the view model.
            _phaseIndex = indicationProtectAnalogInput.PhaseIndex;

            // Three-phase inputs offer phases 0, 1 and 2. Every other PhaseUsing value offers
            // phase 0 only.
            var count = protectAnalogInput.PhaseUsing == ProtectInputPhaseUsingType.IsThreeUsing ? 3 : 1;

            PhaseItems = Enumerable.Range(0, count).
                Select(item => new ProtectInputPhaseItem(item)).
                ToList();

            LocalIndex = protectAnalogInput.Index;

            // The base field is set directly so loading the stored component is not reported as a
            // change made from the view.
            _measuringComponent = IndicationProtectAnalogInput.AnalogMeasuringComponent;
        }


        #region Private

        public string NameRu
        {
            get
            {
                // An empty Russian override falls back to Name. Once an override is set, it is
                // shown instead.
                return string.IsNullOrEmpty(IndicationProtectAnalogInput.Name_Param.Ru)
                           ? IndicationProtectAnalogInput.Name
                           : IndicationProtectAnalogInput.Name_Param.Ru;
            }
            set
            {
                // The value is trimmed before it is stored, so a null value throws here. The
                // change notification lets the bound view read the getter again.
                GetViewModelThatShouldBeAssigned().SetLangStringParameterRu(IndicationProtectAnalogInput.Name_Param, value.Trim());
                OnPropertyChanged("NameRu");
            }
        }

        public string NameEn
        {
            get
            {
                return string.IsNullOrEmpty(IndicationProtectAnalogInput.Name_Param.En)
                           ? IndicationProtectAnalogInput.EnglishName
                           : IndicationProtectAnalogInput.Name_Param.En;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEn(IndicationProtectAnalogInput.Name_Param, value.Trim());
                OnPropertyChanged("NameEn");
            }
        }

        public string ToolTip
        {
            get
            {
                // The tooltip shows the one-based input number and the template name of the
                // underlying LZG input.
                return string.Format(CultureInfo.CurrentCulture, Resources.InputNum01,
                     IndicationProtectAnalogInput.ProtectAnalogInput.Index + 1,
                     IndicationProtectAnalogInput.ProtectAnalogInput.LzgInput.TemplateName);
            }
        }

        #endregion

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new List<IndicationMeasuring> {IndicationProtectAnalogInput};
        }

        protected override void OnMeasuringComponentChangedByView()
        {
            base.OnMeasuringComponentChangedByView();

            // The base handler runs first, and then the new component is sent to the view model
            // for this input.
            GetViewModelThatShouldBeAssigned().SetIndicationProtectAnalogInputMeasuringComponent(IndicationProtectAnalogInput, MeasuringComponent);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            IndicationProtectAnalogInput = null;
            // Both the measuring and the phase list are released so the node keeps no data after
            // disposal.
            PhaseItems = null;
        }
    }
}
