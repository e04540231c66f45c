/*
 * Tree node for a protection calculated measurand indication. It takes its index and initial
 * measuring component from the wrapped measurand. Name and component edits pass through the view
 * model returned by GetViewModelThatShouldBeAssigned, and the name getters prefer a non-empty
 * override parameter over the built-in names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Arm4.View
{
    internal class IndicationProtectCmTreeNode : IndicationAnalogMeasuringTreeNode
    {
        #region Property

        public IndicationProtectCalculatedMeasurand IndicationProtectCm { get; private set; }
        #endregion

        public IndicationProtectCmTreeNode(IndicationProtectCalculatedMeasurand indicationProtectCm, IndicationMeasuringsViewModel viewModel)
            : base(viewModel)
        {
            if (indicationProtectCm == null)
                throw new ArgumentNullException("indicationProtectCm");

            IndicationProtectCm = indicationProtectCm;

            var protectCm = indicationProtectCm.CalculatedMeasurand;

            LocalIndex = protectCm.Index;

            // The component is written straight to the base field, so the constructor does not
            // trigger OnMeasuringComponentChangedByView.
            _measuringComponent = IndicationProtectCm.AnalogMeasuringComponent;
        }

        #region Private

        public string NameRu
        {
            get
            {
                // Falls back to Name when the Russian override is null or empty.
                return string.IsNullOrEmpty(IndicationProtectCm.Name_Param.Ru)
                           ? IndicationProtectCm.Name
                           : IndicationProtectCm.Name_Param.Ru;
            }
            set
            {
                // Trimming happens before the view model stores the value, so a null value throws.
                // Whitespace-only input is stored as an empty string.
                GetViewModelThatShouldBeAssigned().SetLangStringParameterRu(IndicationProtectCm.Name_Param, value.Trim());
                OnPropertyChanged("NameRu");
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
                OnPropertyChanged("NameEn");
            }
        }

        public string ToolTip
        {
            get
            {
                // Converts the zero-based index to the one-based number shown to the user.
                var itemNumber = IndicationProtectCm.CalculatedMeasurand.Index + 1;

                var result = string.Format(CultureInfo.CurrentCulture,
                    Resources.CalculatedMeasurandNum01, itemNumber, IndicationProtectCm.CalculatedMeasurand.Name);

                // Trimming removes surrounding whitespace from the formatted text, for example
                // when the measurand name is empty.
                return result.Trim();
            }
        }

        #endregion

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new List<IndicationMeasuring> { IndicationProtectCm };
        }

        protected override void OnMeasuringComponentChangedByView()
        {
            base.OnMeasuringComponentChangedByView();

            // After the base reaction, the view model updates this measurand's component.
            GetViewModelThatShouldBeAssigned().SetIndicationProtectCmMeasuringComponent(IndicationProtectCm, MeasuringComponent);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Drops the measurand after base disposal.
            IndicationProtectCm = null;
        }
    }
}
