/*
 * Tree node for a protection vector indication. It takes its index and its starting analog
 * component from the wrapped vector and shows editable Russian and English names that fall back to
 * the vector's own names. The tooltip combines the vector number, name and phase. Name and
 * component changes are routed through the view model returned by
 * GetViewModelThatShouldBeAssigned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Arm4.View
{
    internal class IndicationProtectVectorTreeNode : IndicationAnalogMeasuringTreeNode
    {
        #region Property

        public IndicationProtectVector IndicationProtectVector { get; private set; }

        #endregion

        public IndicationProtectVectorTreeNode(IndicationProtectVector indicationProtectVector, IndicationMeasuringsViewModel viewModel)
            : base(viewModel)
        {
            if (indicationProtectVector == null)
                throw new ArgumentNullException("indicationProtectVector");

            IndicationProtectVector = indicationProtectVector;

            var protectVector = indicationProtectVector.ProtectVector;

            LocalIndex = protectVector.Index;

            // Assigning the field rather than the property keeps construction from reporting a
            // component change to the view model.
            _measuringComponent = IndicationProtectVector.AnalogMeasuringComponent;
        }

        #region Private

        public string NameRu
        {
            get
            {
                // A non-empty Russian override wins. Otherwise the vector's Name is shown.
                return string.IsNullOrEmpty(IndicationProtectVector.Name_Param.Ru)
                           ? IndicationProtectVector.Name
                           : IndicationProtectVector.Name_Param.Ru;
            }
            set
            {
                // The trimmed text goes to the view model, and the notification refreshes the
                // binding. A null value would throw at Trim.
                GetViewModelThatShouldBeAssigned().SetLangStringParameterRu(IndicationProtectVector.Name_Param, value.Trim());
                OnPropertyChanged("NameRu");
            }
        }

        public string NameEn
        {
            get
            {
                return string.IsNullOrEmpty(IndicationProtectVector.Name_Param.En)
                           ? IndicationProtectVector.EnglishName
                           : IndicationProtectVector.Name_Param.En;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEn(IndicationProtectVector.Name_Param, value.Trim());
                OnPropertyChanged("NameEn");
            }
        }

        public string ToolTip
        {
            get
            {
                // One-based number, so Index 0 appears as vector 1.
                var itemNumber = IndicationProtectVector.ProtectVector.Index + 1;

                var result = string.Format(CultureInfo.CurrentCulture,
                   Resources.VectorNum012, itemNumber,
                   IndicationProtectVector.ProtectVector.Name, IndicationProtectVector.ProtectVector.PhaseName);


                // The formatted text combines the number, name and phase name. Trimming strips
                // whitespace left at the edges when any of these parts is empty.
                return result.Trim();
            }
        }

        #endregion

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new List<IndicationMeasuring> { IndicationProtectVector };
        }

        protected override void OnMeasuringComponentChangedByView()
        {
            base.OnMeasuringComponentChangedByView();

            // Runs after the base handler and stores the component chosen in the view for this
            // vector.
            GetViewModelThatShouldBeAssigned().SetIndicationProtectVectorMeasuringComponent(IndicationProtectVector, MeasuringComponent);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            IndicationProtectVector = null;
        }
    }
}
