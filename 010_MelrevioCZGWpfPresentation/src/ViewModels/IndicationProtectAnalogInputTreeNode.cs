/*
 * Wraps one IndicationProtectAnalogInput as an editable tree node that carries a phase choice, a
 * measuring component and per-language names. The constructor reads the model's phase index and
 * component. It also builds the list of selectable phases from the protect input's phase usage.
 * Later edits to the phase, the component and the names are not written to the model here. They
 * are passed to the view model from GetViewModelThatShouldBeAssigned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGWpfPresentation.Properties;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IndicationProtectAnalogInputTreeNode : IndicationAnalogMeasuringTreeNode
    {
        /// <summary>
        /// Backing store for PhaseIndex. The constructor sets it straight from the model, so
        /// loading the node makes no view model call.
        /// </summary>
        private int _phaseIndex;

        public IndicationProtectAnalogInput IndicationProtectAnalogInput { get; private set; }

        public int PhaseIndex
        {
            get { return _phaseIndex; }
            set
            {
                // Only a real change is stored and forwarded, so re-selecting the current phase
                // makes no view model call.
                if (value != _phaseIndex)
                {
                    _phaseIndex = value;
                    GetViewModelThatShouldBeAssigned()
                        .SetIndicationProtectAnalogInputPhase(IndicationProtectAnalogInput, value);
                }
            }
        }

        /// <summary>
        /// Selectable phases for this input, with one ProtectInputPhaseItem per phase index.
        /// </summary>
        public IList<ProtectInputPhaseItem> PhaseItems { get; set; }



        public IndicationProtectAnalogInputTreeNode(IndicationProtectAnalogInput indicationProtectAnalogInput,
                                                    IndicationMeasuringsViewModel viewModel)
            : base(viewModel)
        {
            if (indicationProtectAnalogInput == null)
                throw new ArgumentNullException("indicationProtectAnalogInput");

            IndicationProtectAnalogInput = indicationProtectAnalogInput;

            var protectInput = indicationProtectAnalogInput.ProtectAnalogInput;
            _phaseIndex = indicationProtectAnalogInput.PhaseIndex;
	        // Three-phase usage yields phase indexes 0, 1 and 2. Any other PhaseUsing value yields
	        // only 0.
	        var phaseItemsCount = (protectInput.PhaseUsing ==
		             Melrevio.CZGLib.LZG.Protects.ProtectInputPhaseUsingType.Three)
		            ? 3
		            : 1;
			PhaseItems = Enumerable.Range(0, phaseItemsCount)
	            .Select(item => new ProtectInputPhaseItem(item))
	            .ToList();

            // LocalIndex is the protect input's zero-based Index, and the tooltip shows it plus
            // one.
            LocalIndex = protectInput.Index;
            // Seeds the base class's field directly with the component stored in the model.
            _measuringComponent = IndicationProtectAnalogInput.AnalogMeasuringComponent;
        }

        #region Properties

        public string NameRu
        {
            get
            {
                // An empty Ru value falls back to Name. The En and Es getters below both fall back
                // to EnglishName.
                return string.IsNullOrEmpty(IndicationProtectAnalogInput.Name_Param.Ru)
                           ? IndicationProtectAnalogInput.Name
                           : IndicationProtectAnalogInput.Name_Param.Ru;
            }
            set
            {
                // Each name setter trims the text, stores it through the view model, then
                // notifies, so the getter's fallback is evaluated again against the new value.
                GetViewModelThatShouldBeAssigned().SetLangStringParameterRu(IndicationProtectAnalogInput.Name_Param, value.Trim());
                NotifyPropertyChanged("NameRu");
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
                NotifyPropertyChanged("NameEn");
            }
        }

        public string NameEs
        {
            get
            {
                return string.IsNullOrEmpty(IndicationProtectAnalogInput.Name_Param.Es)
                           ? IndicationProtectAnalogInput.EnglishName
                           : IndicationProtectAnalogInput.Name_Param.Es;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEs(IndicationProtectAnalogInput.Name_Param, value.Trim());
                NotifyPropertyChanged("NameEs");
            }
        }

        public string ToolTip
        {
            get
            {
                // The resource format receives the one-based index and the template name of the
                // underlying input, so Index 4 is shown as 5.
                return string.Format(CultureInfo.CurrentCulture, Resources.ProtectAnalogInputMeasuringTreeNode_ProtectAnalogInputMeasuringTreeNode_Вход___0____1_,
                    IndicationProtectAnalogInput.ProtectAnalogInput.Index + 1,
                    IndicationProtectAnalogInput.ProtectAnalogInput.LzgInput.TemplateName);
            }
        }
        #endregion

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            // Returns a new fixed-size array that holds only this node's model.
            return new IndicationMeasuring[] {IndicationProtectAnalogInput};
        }

        protected override void OnMeasuringComponentChangedByView()
        {
            base.OnMeasuringComponentChangedByView();

            // After the base handling, the chosen component is sent to the view model together
            // with this node's model.
            GetViewModelThatShouldBeAssigned()
                .SetIndicationProtectAnalogInputMeasuringComponent(IndicationProtectAnalogInput,
                                                                   MeasuringComponent);
        }
    }
}
