/*
 * Wraps one IndicationAnalogInput model as an editable node in the indication measurings tree. The
 * constructor copies the input's index and its stored measuring component into the base node. The
 * name getters read the model's per-language parameter and fall back to a default name. Name edits
 * and component changes made in the view are passed to the view model returned by
 * GetViewModelThatShouldBeAssigned, not written to the model here.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IndicationAnalogInputTreeNode : IndicationAnalogMeasuringTreeNode
    {
        public IndicationAnalogInput IndicationAnalogInput { get; private set; }

        public IndicationAnalogInputTreeNode(IndicationAnalogInput indicationAnalogInput,
                                             IndicationMeasuringsViewModel viewModel)
            : base(viewModel)
        {
            // The check comes before any dereference, so a missing model fails with an
            // ArgumentNullException naming the parameter instead of a NullReferenceException
            // further down.
            if (indicationAnalogInput == null)
                throw new ArgumentNullException("indicationAnalogInput");

            IndicationAnalogInput = indicationAnalogInput;
            // LocalIndex takes the analog input's zero-based Index, while the tooltip shows the
            // same index plus one.
            LocalIndex = indicationAnalogInput.AnalogInput.Index;

            // Seeds the base class's field directly with the component the model already holds.
            _measuringComponent = indicationAnalogInput.AnalogMeasuringComponent;
        }

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            // Each call returns a new one-element array. An array is fixed-size, so callers can
            // read or replace the element, but Add or Remove throw NotSupportedException.
            return new IndicationMeasuring[] {IndicationAnalogInput};
        }

        protected override void OnMeasuringComponentChangedByView()
        {
            base.OnMeasuringComponentChangedByView();

            // The base handling runs first, then the newly chosen component is passed to the view
            // model together with this node's input.
            GetViewModelThatShouldBeAssigned()
                .SetIndicationAnalogInputMeasuringComponent(IndicationAnalogInput, MeasuringComponent);
        }

        #region Properties

        public string NameRu
        {
            get
            {
                // A null or empty Ru value falls back to the model's Name.
                return string.IsNullOrEmpty(IndicationAnalogInput.Name_Param.Ru)
                           ? IndicationAnalogInput.Name
                           : IndicationAnalogInput.Name_Param.Ru;
            }
            set
            {
                // The text is trimmed and stored through the view model before the notification,
                // so bindings reread a getter that already sees the new value.
                GetViewModelThatShouldBeAssigned().SetLangStringParameterRu(IndicationAnalogInput.Name_Param, value.Trim());
                NotifyPropertyChanged("NameRu");
            }
        }

        public string NameEn
        {
            get
            {
                // NameEn and NameEs both fall back to EnglishName when their own value is empty.
                return string.IsNullOrEmpty(IndicationAnalogInput.Name_Param.En)
                           ? IndicationAnalogInput.EnglishName
                           : IndicationAnalogInput.Name_Param.En;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEn(IndicationAnalogInput.Name_Param, value.Trim());
                NotifyPropertyChanged("NameEn");
            }
        }

        public string NameEs
        {
            get
            {
                return string.IsNullOrEmpty(IndicationAnalogInput.Name_Param.Es)
                           ? IndicationAnalogInput.EnglishName
                           : IndicationAnalogInput.Name_Param.Es;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEs(IndicationAnalogInput.Name_Param, value.Trim());
                NotifyPropertyChanged("NameEs");
            }
        }

        public string ToolTip
        {
            get
            {
                // For Index 2, chain group "G" and an empty name, the format gives "3: G " and
                // Trim leaves "3: G".
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1} {2}",
                                     (IndicationAnalogInput.AnalogInput.Index + 1),
                                     IndicationAnalogInput.AnalogInput.ChainGroup.Name,
                                     IndicationAnalogInput.AnalogInput.Name).Trim();
            }
        }
        #endregion
    }
}
