/*
 * Wraps one IndicationProtectCalculatedMeasurand as an editable tree node. It takes its index from
 * the wrapped calculated measurand and its starting measuring component from the model. It exposes
 * per-language names with fallbacks and a tooltip. Name and component edits are forwarded to the
 * view model from GetViewModelThatShouldBeAssigned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGWpfPresentation.Properties;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IndicationProtectCmTreeNode : IndicationAnalogMeasuringTreeNode
    {
        public IndicationProtectCalculatedMeasurand IndicationProtectCm { get; private set; }

        public IndicationProtectCmTreeNode(IndicationProtectCalculatedMeasurand indicationProtectCm,
                                           IndicationMeasuringsViewModel viewModel)
            : base(viewModel)
        {
            // Rejects a null model before any property of it is read.
            if (indicationProtectCm == null)
                throw new ArgumentNullException("indicationProtectCm");

            IndicationProtectCm = indicationProtectCm;

            var calculatedMeasurand = indicationProtectCm.CalculatedMeasurand;

            // The zero-based index of the calculated measurand becomes LocalIndex.
            LocalIndex = calculatedMeasurand.Index;
            // Seeds the base class's field directly with the component the model already holds.
            _measuringComponent = IndicationProtectCm.AnalogMeasuringComponent;
       }

        #region Properties

        public string NameRu
        {
            get
            {
                // An empty Ru value shows Name. The En and Es getters below show EnglishName when
                // their value is empty.
                return string.IsNullOrEmpty(IndicationProtectCm.Name_Param.Ru)
                           ? IndicationProtectCm.Name
                           : IndicationProtectCm.Name_Param.Ru;
            }
            set
            {
                // Each setter trims before storing through the view model, and notifies only after
                // the store so the binding rereads the current value.
                GetViewModelThatShouldBeAssigned().SetLangStringParameterRu(IndicationProtectCm.Name_Param, value.Trim());
                NotifyPropertyChanged("NameRu");
            }
        }

        public string NameEn
        {
            get
            {
                return string.IsNullOrEmpty(IndicationProtectCm.Name_Param.En)
                           ? IndicationProtectCm.EnglishName
                           : IndicationProtectCm.Name_Param.En;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEn(IndicationProtectCm.Name_Param, value.Trim());
                NotifyPropertyChanged("NameEn");
            }
        }

        public string NameEs
        {
            get
            {
                return string.IsNullOrEmpty(IndicationProtectCm.Name_Param.Es)
                           ? IndicationProtectCm.EnglishName
                           : IndicationProtectCm.Name_Param.Es;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEs(IndicationProtectCm.Name_Param, value.Trim());
                NotifyPropertyChanged("NameEs");
            }
        }

        public string ToolTip
        {
            get
            {
                // The resource format gets the one-based index and the measurand name, and the
                // whole result is trimmed of surrounding spaces. Index 0 is shown as 1.
                return string.Format(CultureInfo.CurrentCulture, Resources.IndicationProtectCmTreeNode_IndicationProtectCmTreeNode_Вычисляемое_измерение____0____1_,
                                     IndicationProtectCm.CalculatedMeasurand.Index + 1,
                                     IndicationProtectCm.CalculatedMeasurand.Name).Trim();
            }
        }
        #endregion

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            // Each call returns a new one-element array, which is fixed-size for callers.
            return new IndicationMeasuring[] { IndicationProtectCm };
        }

        protected override void OnMeasuringComponentChangedByView()
        {
            base.OnMeasuringComponentChangedByView();

            // The base handling runs first, then the new component is pushed to the view model for
            // this measurand.
            GetViewModelThatShouldBeAssigned()
                .SetIndicationProtectCmMeasuringComponent(IndicationProtectCm, MeasuringComponent);
        }
    }
}
