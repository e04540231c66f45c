using System.Collections.Generic;
using System.IO;
using System.Text;
using System;
using Arm4.Model;

namespace Arm4.View
{
    /// <summary>
    /// Базовый класс для детального расчета защит нагрузки в ОМП 
    /// </summary>
    class McfReport
    {
        #region Constructor
        /// <summary>
        /// The lists start empty, so a report written without a successful Parse has headers but no
        /// value rows.
        /// </summary>
        public McfReport(T200 term, OscListItemViewModel os)
        {
            Term = term;
            Osc = os;
            Settings = new List<McfSetting>();
            Outputs = new List<bool>();
            Measures = new List<double>();
        }
        #endregion

        #region Own properties
        public T200 Term { get; }
        private OscListItemViewModel Osc { get; }
        public bool IsCalc { get; set; }
        public int ErrCode { get; set; }
        public int NProtectCzg { get; set; }

        public List<McfSetting> Settings { get; set; }

        public List<bool> Outputs { get; set; }

        public List<double> Measures { get; set; }
        #endregion

        #region Variables
        /// <summary>
        /// Section and key names that Parse reads; the trailing comments give the default used when
        /// a key is missing.
        /// </summary>
        public string OMPSectionName = "OMP_Izmer";
        public string IsCalcKeyName = "IsCalc"; // = false
        public string ErrCodeKeyName = "ErrCode"; // = 0;
        public string NProtectKeyName = "NProtectCzg"; // = 0
        /// <summary>
        /// The report indexes this array directly by ErrCode, so only codes 0 to 5 have a
        /// description.
        /// </summary>
        public string[] ErrCodeDescription = { Cfg.Properties.Resources.McfReport_ErrCodeDescription_Err1,
                                               Cfg.Properties.Resources.McfReport_ErrCodeDescription_Err2,
                                               Cfg.Properties.Resources.McfReport_ErrCodeDescription_Err3,
                                               Cfg.Properties.Resources.McfReport_ErrCodeDescription_Err4,
                                               Cfg.Properties.Resources.McfReport_ErrCodeDescription_Err5,
                                               Cfg.Properties.Resources.McfReport_ErrCodeDescription_Err6 };
        #endregion

        #region Own methods
        public void Parse(string fileName)
        {
            var etalDocument = new Melrevio.CZGLib.ETAL.ETALDocument(fileName, false);
            var section = etalDocument.GetSection(OMPSectionName);

            // Without the section every property keeps its current value (false, 0, 0 on a new
            // instance) and the lists stay empty.
            if (section == null)
            {
                return;
            }
            IsCalc = ShIniFile.GetBoolParameterValue(section, IsCalcKeyName, false);
            ErrCode = ShIniFile.GetIntParameterValue(section, ErrCodeKeyName, 0);
            NProtectCzg = ShIniFile.GetIntParameterValue(section, NProtectKeyName, 0);

            // NProtectCzg is 1-based, so 3 selects ProtectList[2]; 0, a negative value or one past
            // Count ends parsing here with the scalar values already set and the lists empty.
            if (NProtectCzg < 1 || NProtectCzg - 1 >= Term.Config.ProtectList.Count) return;
            var protect = Term.Config.ProtectList[NProtectCzg - 1];
            for (var i = 0; i < protect.Settings.Count; i++)
            {
                // Setting i is read from key "U1", "U2" and so on, and needs two parts: an integer
                // flag (above 0 means nominal units) and a double; entries of another size or
                // unparsable ones are dropped, so Settings lines up with protect.Settings only
                // while none is dropped.
                var paramsValue = ShIniFile.GetParametersValue(section, "U" + (i + 1), null);
                if (paramsValue?.Count != 2) continue;
                if (int.TryParse(paramsValue[0], out var isNominal) && Utility.TryParseDouble(paramsValue[1], out var doubleValue))
                    Settings.Add(new McfSetting { IsNominal = isNominal > 0, Value = doubleValue });
            }

            // A missing O key reads as false, so Outputs always gets exactly OutputCount entries.
            for (var i = 0; i < protect.OutputCount; i++)
                Outputs.Add(ShIniFile.GetBoolParameterValue(section, "O" + (i + 1), false));

            // The I-key count comes from LzgProtect.CalculatedMeasurands, and a missing key reads
            // as 0.
            for (var i = 0; i < protect.LzgProtect.CalculatedMeasurands.Count; i++)
                Measures.Add(ShIniFile.GetDoubleParameterValue(section, "I" + (i + 1), 0));
        }
        #endregion

        #region Methods
        public void CreateTxtMcfReport(string fileName)
        {
            // The file is overwritten, not appended to, and written in the system default
            // encoding.
            using (var sw = new StreamWriter(fileName, false, Encoding.Default))
            {
                // Uses the 1-based number that Parse stored, so it has to be in range before this
                // method is called.
                var NProtect = Term.Config.ProtectList[NProtectCzg - 1];
                sw.WriteLine(Cfg.Properties.Resources.McfReport_GetReportStrings_FLOReport);
                sw.WriteLine(Cfg.Properties.Resources.McfReport_GetReportStrings_WaveformFile + " " + Osc.AFileName);
                // A date of 14:05:09 on 3 March 2021 prints as "14:05:09 03.03.2021".
                sw.WriteLine(Cfg.Properties.Resources.McfReport_GetReportStrings_DateOfCreationWaveform + " " + Osc.Date.ToString("HH:mm:ss dd.MM.yyyy"));
                sw.WriteLine(Cfg.Properties.Resources.McfReport_GetReportStrings_SizeOfWaveforms + " " + Osc.Size);
                sw.WriteLine(Cfg.Properties.Resources.McfReport_GetReportStrings_CalculationAlgorithmOfFLO + " " + (this.IsCalc ? Cfg.Properties.Resources.McfReport_GetReportStrings_Done : Cfg.Properties.Resources.McfReport_GetReportStrings_NotDone));
                // The extra NewLine together with WriteLine leaves a blank line before the
                // setpoints block.
                sw.WriteLine(Cfg.Properties.Resources.McfReport_GetReportStrings_ErrorCode + " " + string.Format("{0}", ErrCodeDescription[ErrCode]) + Environment.NewLine);
                sw.WriteLine(Cfg.Properties.Resources.McfReport_GetReportStrings_Setpoints);
                for (var i = 0; i < NProtect.Settings.Count; i++)
                {
                    // Settings can be shorter than the protection's list when Parse dropped or
                    // never read entries.
                    if (i >= Settings.Count)
                        break;
                    // Prints, for example, "U1(Name)=0.5000 unit", with the nominal or the plain
                    // unit name chosen by the parsed IsNominal flag.
                    sw.WriteLine(string.Format("U{0}({1})={2:F4} {3}", (i + 1), NProtect.Settings[i].Name, Settings[i].Value, Settings[i].IsNominal ? NProtect.Settings[i].Unit.NominalName : NProtect.Settings[i].Unit.Name));
                }

                sw.WriteLine();
                // OUTPUTS
                sw.WriteLine(Cfg.Properties.Resources.McfReport_GetReportStrings_OutputStateOfProtectionAfterCalculation);
                for (var i = 0; i < NProtect.OutputCount; i++)
                {
                    if (i >= Outputs.Count)
                        break;
                    // The output state prints through bool formatting as True or False.
                    sw.WriteLine(string.Format("O{0}({1})={2}", (i + 1), NProtect.Outputs[i].Name, Outputs[i]));
                }

                sw.WriteLine();
                // MEASURES
                sw.WriteLine(Cfg.Properties.Resources.McfReport_GetReportStrings_ProtectionOfMeasurementsAfterCalculation);
                // The row count follows LzgProtect.CalculatedMeasurands, as in Parse, while the
                // names come from the protection's own CalculatedMeasurands.
                for (var i = 0; i < NProtect.LzgProtect.CalculatedMeasurands.Count; i++)
                {
                    if (i >= Measures.Count)
                        break;
                    sw.WriteLine(string.Format("I{0}({1})={2:F4}", (i + 1), NProtect.CalculatedMeasurands[i].Name, Measures[i]));
                }
            }
        }
        #endregion
    }
}
