/*
 * Tree node for a protection output indication. Its names are built from the output's one-based
 * number and its Russian or English name, unless an override parameter is set. Name edits are
 * trimmed and stored through the view model returned by GetViewModelThatShouldBeAssigned. The
 * tooltip picks the output name that matches the current UI culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Arm4.View
{
    internal class IndicationProtectOutputTreeNode : IndicationAnalogMeasuringTreeNode
    {
        #region Property

        public IndicationProtectOutput IndicationProtectOutput { get; private set; }
        #endregion

        public IndicationProtectOutputTreeNode(IndicationProtectOutput indicationProtectOutput,
            IndicationMeasuringsViewModel viewModel)
            : base(viewModel)
        {
            if (indicationProtectOutput == null)
                throw new ArgumentNullException("indicationProtectOutput");

            IndicationProtectOutput = indicationProtectOutput;

            var protectOutput = indicationProtectOutput.ProtectOutput;

            // Only the index is copied here. Unlike the other protect nodes, this constructor does
            // not assign a measuring component.
            LocalIndex = protectOutput.Index;
        }

        #region Private

        public string NameRu
        {
            get
            {
                var protect = IndicationProtectOutput.ProtectOutput;

                // Example: an output with Index 2 and NameRu "Реле" gives the default text with
                // number 3 and that name. A non-empty Russian override replaces it entirely.
                var name = string.Format(Resources.OutputNum01, protect.Index + 1, protect.NameRu);

                return string.IsNullOrEmpty(IndicationProtectOutput.Name_Param.Ru) ? name : IndicationProtectOutput.Name_Param.Ru;
            }
            set
            {
                // Trims the value before storing it, so a null value throws, and then notifies the
                // binding so the getter is read again.
                GetViewModelThatShouldBeAssigned().SetLangStringParameterRu(IndicationProtectOutput.Name_Param, value.Trim());
                OnPropertyChanged("NameRu");
            }
        }

        public string NameEn
        {
            get
            {
                var protect = IndicationProtectOutput.ProtectOutput;

                // The English default uses a fixed format string and not a resource, so it stays
                // English whatever the UI culture is. Index 0 with NameEn "Trip" gives "Output #1:
                // Trip".
                var name = string.Format("Output #{0}: {1}", protect.Index + 1, protect.NameEn);
                return string.IsNullOrEmpty(IndicationProtectOutput.Name_Param.En) ? name : IndicationProtectOutput.Name_Param.En;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEn(IndicationProtectOutput.Name_Param, value.Trim());
                OnPropertyChanged("NameEn");
            }
        }

        public string ToolTip
        {
            get
            {
                // Any culture whose name starts with "ru", such as "ru-RU", takes the Russian
                // output name. Every other culture takes the English one.
                var outputName = CultureInfo.CurrentCulture.Name.StartsWith("ru")
                                     ? IndicationProtectOutput.ProtectOutput.NameRu
                                     : IndicationProtectOutput.ProtectOutput.NameEn;

                return string.Format(CultureInfo.CurrentCulture,
                     Resources.OutputNum01,
                     IndicationProtectOutput.ProtectOutput.Index + 1, outputName);
            }
        }

        #endregion

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new List<IndicationMeasuring> { IndicationProtectOutput };
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            IndicationProtectOutput = null;
        }
    }
}
