/*
 * Wraps one IndicationProtectOutput as a tree node with per-language names and a culture-dependent
 * tooltip. When a name parameter is empty, each getter builds a default from three parts: a
 * language-specific resource format, the output's one-based index and the output's own name in
 * that language. Name edits go through the view model from GetViewModelThatShouldBeAssigned, and
 * the node keeps no edit state of its own.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGWpfPresentation.Properties;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IndicationProtectOutputTreeNode : IndicationAnalogMeasuringTreeNode
    {
        public IndicationProtectOutput IndicationProtectOutput { get; private set; }

        public IndicationProtectOutputTreeNode(IndicationProtectOutput indicationProtectOutput,
                                               IndicationMeasuringsViewModel viewModel)
            : base(viewModel)
        {
            // Rejects a null model before its ProtectOutput is read.
            if (indicationProtectOutput == null)
                throw new ArgumentNullException("indicationProtectOutput");

            IndicationProtectOutput = indicationProtectOutput;

            var protectOutput = indicationProtectOutput.ProtectOutput;

            // LocalIndex is the output's zero-based Index.
            LocalIndex = protectOutput.Index;
        }

        #region Properties

        public string NameRu
        {
            get
            {
                // The default is formatted again on every read, so it follows the output's current
                // index and NameRu. For Index 0 the first format argument is 1.
                var name_default = string.Format(Resources.IndicationProtectOutputTreeNode_Ru,
                                                 IndicationProtectOutput.ProtectOutput.Index + 1,
                                                 IndicationProtectOutput.ProtectOutput.NameRu);
                // A non-empty stored Ru value always takes precedence over the formatted default.
                return string.IsNullOrEmpty(IndicationProtectOutput.Name_Param.Ru)
                           ? name_default
                           : IndicationProtectOutput.Name_Param.Ru;
            }
            set
            {
                // The text is trimmed and stored through the view model, then the change is
                // announced so the getter runs again.
                GetViewModelThatShouldBeAssigned().SetLangStringParameterRu(IndicationProtectOutput.Name_Param, value.Trim());
                NotifyPropertyChanged("NameRu");
            }
        }

        public string NameEn
        {
            get
            {
                // The En default uses its own resource format and the output's NameEn.
                var name_default = string.Format(Resources.IndicationProtectOutputTreeNode_En,
                                                 IndicationProtectOutput.ProtectOutput.Index + 1,
                                                 IndicationProtectOutput.ProtectOutput.NameEn);
                return string.IsNullOrEmpty(IndicationProtectOutput.Name_Param.En)
                           ? name_default
                           : IndicationProtectOutput.Name_Param.En;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEn(IndicationProtectOutput.Name_Param, value.Trim());
                NotifyPropertyChanged("NameEn");
            }
        }

        public string NameEs
        {
            get
            {
                // The Es default uses its own resource format and the output's NameEs.
                var name_default = string.Format(Resources.IndicationProtectOutputTreeNode_Es,
                                                 IndicationProtectOutput.ProtectOutput.Index + 1,
                                                 IndicationProtectOutput.ProtectOutput.NameEs);
                return string.IsNullOrEmpty(IndicationProtectOutput.Name_Param.Es)
                           ? name_default
                           : IndicationProtectOutput.Name_Param.Es;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEs(IndicationProtectOutput.Name_Param, value.Trim());
                NotifyPropertyChanged("NameEs");
            }
        }

        public string ToolTip
        {
            get
            {
                // Formatting uses the UI culture, and the name follows the UI culture's name
                // prefix. "ru-RU" picks NameRu, "es-ES" picks NameEs, and anything else, such as
                // "de-DE", picks NameEn.
                return string.Format(CultureInfo.CurrentUICulture, Resources.ProtectOutputMeasuringTreeNode_ProtectOutputMeasuringTreeNode_Выход___0____1_,
                    IndicationProtectOutput.ProtectOutput.Index + 1,
                    System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith( "ru" ) ? IndicationProtectOutput.ProtectOutput.NameRu : (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith( "es" ) ? IndicationProtectOutput.ProtectOutput.NameEs : IndicationProtectOutput.ProtectOutput.NameEn));
            }
        }
        #endregion

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            // Returns a new one-element, fixed-size array holding this node's model.
            return new IndicationMeasuring[] {IndicationProtectOutput};
        }
    }
}
