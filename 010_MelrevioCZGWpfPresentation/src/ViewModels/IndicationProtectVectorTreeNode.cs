/*
 * Wraps one IndicationProtectVector as an editable tree node. The constructor records the vector's
 * index and the model's stored measuring component. The name getters fall back to the vector
 * model's default names. Name and component edits are handed to the view model from
 * GetViewModelThatShouldBeAssigned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGWpfPresentation.Properties;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IndicationProtectVectorTreeNode : IndicationAnalogMeasuringTreeNode
    {
        public IndicationProtectVector IndicationProtectVector { get; private set; }

        public IndicationProtectVectorTreeNode(IndicationProtectVector indicationProtectVector,
                                               IndicationMeasuringsViewModel viewModel)
            : base(viewModel)
        {
            // Rejects a null model before its ProtectVector is read.
            if (indicationProtectVector == null)
                throw new ArgumentNullException("indicationProtectVector");

            IndicationProtectVector = indicationProtectVector;

            var protectVector = indicationProtectVector.ProtectVector;

            // The vector's zero-based Index becomes LocalIndex.
            LocalIndex = protectVector.Index;
            // Seeds the base class's field directly with the component the model already holds.
            _measuringComponent = IndicationProtectVector.AnalogMeasuringComponent;
        }



        #region Properties

        public string NameRu
        {
            get
            {
                // An empty Ru value falls back to Name. The En and Es getters fall back to
                // EnglishName.
                return string.IsNullOrEmpty(IndicationProtectVector.Name_Param.Ru)
                           ? IndicationProtectVector.Name
                           : IndicationProtectVector.Name_Param.Ru;
            }
            set
            {
                // Each setter trims the text, stores it through the view model, and then notifies
                // so the binding rereads the value.
                GetViewModelThatShouldBeAssigned().SetLangStringParameterRu(IndicationProtectVector.Name_Param, value.Trim());
                NotifyPropertyChanged("NameRu");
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
                NotifyPropertyChanged("NameEn");
            }
        }

        public string NameEs
        {
            get
            {
                return string.IsNullOrEmpty(IndicationProtectVector.Name_Param.Es)
                           ? IndicationProtectVector.EnglishName
                           : IndicationProtectVector.Name_Param.Es;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEs(IndicationProtectVector.Name_Param, value.Trim());
                NotifyPropertyChanged("NameEs");
            }
        }

        public string ToolTip
        {
            get
            {
                // The resource format receives the one-based index, the vector name and its phase
                // name, and the result is trimmed. Index 1 is shown as 2.
                return string.Format(CultureInfo.CurrentCulture, Resources.ProtectVectorMeasuringTreeNode_ProtectVectorMeasuringTreeNode_Вектор___0____1___2_,
                                     IndicationProtectVector.ProtectVector.Index + 1,
                                     IndicationProtectVector.ProtectVector.Name,
                                     IndicationProtectVector.ProtectVector.PhaseName).Trim();
            }
        }
        #endregion
        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            // Each call returns a new fixed-size array holding only this vector model.
            return new IndicationMeasuring[] { IndicationProtectVector };
        }


        protected override void OnMeasuringComponentChangedByView()
        {
            base.OnMeasuringComponentChangedByView();

            // Base handling first, then the chosen component goes to the view model together with
            // this node's vector.
            GetViewModelThatShouldBeAssigned()
                .SetIndicationProtectVectorMeasuringComponent(IndicationProtectVector, MeasuringComponent);
        }
    }
}
