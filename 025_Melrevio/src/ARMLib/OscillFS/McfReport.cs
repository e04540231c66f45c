using static Melrevio.ARM.TermOscillography;
using System.Collections.Generic;
using Melrevio.ARMLib.OscillFS;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Properties;
using Melrevio.Common;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using System;
using System.IO;
using Melrevio.CZGLib;

namespace Melrevio.ARMLib.OscillFS
{
    public class McfReport
    {
        /// <summary>
        /// Set only by the two-argument constructor. GetReportStrings reads its name and file info,
        /// so reports need an instance built that way.
        /// </summary>
        private OscillFileItem _fileItem;
        public bool IsCalc { get; set; }
        public int ErrCode { get; set; }
        public int NProtectCzg { get; set; }
        public List<McfSetting> Settings { get; set; }
        public List<bool> Outputs { get; set; }
        public List<double> Measures { get; set; }
        public Terminal Terminal { get { return _terminal; } }
        public string OMPSectionName = "OMP_Izmer";
        public string IsCalcKeyName = "IsCalc";
        public string ErrCodeKeyName = "ErrCode";
        public string NProtectKeyName = "NProtectCzg";
        /// <summary>
        /// Indexed directly by ErrCode in GetReportStrings; its six entries cover codes 0 to 5.
        /// </summary>
        public string[] ErrCodeDescription = { 
                     Resources.McfReport_ErrCodeDescription_Err1,
                     Resources.McfReport_ErrCodeDescription_Err2,
                     Resources.McfReport_ErrCodeDescription_Err3,
                     Resources.McfReport_ErrCodeDescription_Err4,
                     Resources.McfReport_ErrCodeDescription_Err5,
                     Resources.McfReport_ErrCodeDescription_Err6
                };
        
        Terminal _terminal = null;

        public McfReport (Terminal terminal)
        {
            _terminal = terminal;
            Settings = new List<McfSetting>();
            Outputs = new List<bool>();
            Measures = new List<double>();
        }

        /// <summary>
        /// Chains to the one-argument constructor first, so the lists exist before Parse appends to
        /// them.
        /// </summary>
        public McfReport(Terminal terminal, OscillFileItem fileItem) :this(terminal)
        {
            _fileItem = fileItem;
            Parse(fileItem);
        }

        /// <summary>
        /// Appends without clearing the lists, so a second call on the same instance adds entries
        /// after the earlier ones.
        /// </summary>
        public void Parse(OscillFileItem fileItem)
        {
            var reader = new XmlINIReader(fileItem.LocalMcfFileName, true);
            // For a new instance, a missing section leaves IsCalc false, ErrCode 0 and all lists
            // empty.
            if (!reader.SectionExists(OMPSectionName))
                return;
            IsCalc = reader.ReadBool(OMPSectionName, IsCalcKeyName, false);
            ErrCode = reader.ReadInt(OMPSectionName, ErrCodeKeyName, 0);
            NProtectCzg = reader.ReadInt(OMPSectionName, NProtectKeyName, 0);
            // NProtectCzg is 1-based. Zero (the default when the key is absent) leaves the lists
            // empty, like a number beyond the protection list.
            if (NProtectCzg < 1 || NProtectCzg - 1 >= _terminal.Config91.ProtectList.Count)
                return;
            var prot = _terminal.Config91.ProtectList[NProtectCzg - 1];

            // Each U key holds two sub-values. Sub-value 0 is a flag where 0 means nominal units,
            // and sub-value 1 is the value; the third setting reads key U3.
            for (int i = 0; i < prot.Settings.Count; i++)
            {
                Settings.Add(new McfSetting
                                 {
                                     IsNominal = reader.ReadSubInt(OMPSectionName, string.Format("U{0}", i + 1), 0, 0) == 0, 
                                     Value = reader.ReadSubDouble(OMPSectionName, string.Format("U{0}", i + 1), 1, 0)
                                 });
            }

            // Counts come from the protection definition, not the file, so absent O keys still add
            // entries, set to false.
            for (int i = 0; i < prot.OutputCount; i++)
                Outputs.Add(reader.ReadBool(OMPSectionName, string.Format("O{0}", i + 1), false));

            for (int i = 0; i < prot.LzgProtect.CalculatedMeasurands.Count; i++)
                Measures.Add(reader.ReadDouble(OMPSectionName, string.Format("I{0}",i + 1), 0));
        }

        public string GetReportStrings()
        {
            // Builds the report line by line: a heading, file name, creation time, size,
            // calculation state and error text, then the three protection sections.
            string result = Resources.McfReport_GetReportStrings_Отчет_ОМП + Environment.NewLine;
            result += Resources.McfReport_GetReportStrings_Файл_осциллограммы__ + _fileItem.Name + Environment.NewLine;
            result += Resources.McfReport_GetReportStrings_Дата_создания_осциллограммы__ + _fileItem.FileInfo.Date.ToString("HH:mm:ss dd.MM.yyyy") + Environment.NewLine;
            result += Resources.McfReport_GetReportStrings_Размер_осциллограммы__ + _fileItem.FileInfo.Size.ToString() + Environment.NewLine;
            result += Resources.McfReport_GetReportStrings_Рассчет_алгоритма_ОМП__ + (IsCalc ? Resources.McfReport_GetReportStrings_выполнен : Resources.McfReport_GetReportStrings_не_выполнен) + Environment.NewLine;
            result += Resources.McfReport_GetReportStrings_Код_ошибки__ + string.Format("{0}", ErrCodeDescription[ErrCode]) + Environment.NewLine;
            // As in Parse, a protection number of zero or beyond the protection list gives no
            // protection sections.
            if (NProtectCzg < 1 || NProtectCzg - 1 >= _terminal.Config91.ProtectList.Count)
                return result;
            var prot = _terminal.Config91.ProtectList[NProtectCzg - 1];
            
            result += Environment.NewLine + Resources.McfReport_GetReportStrings_Уставки + Environment.NewLine;
            
            for (int i = 0; i < prot.Settings.Count; i++)
                result += string.Format("U{0}({3})={1:F4} {2}", i + 1, Settings[i].Value, Settings[i].IsNominal ? prot.Settings[i].Unit.NominalName : prot.Settings[i].Unit.Name, prot.Settings[i].Name) + Environment.NewLine;
            
            result += Environment.NewLine + Resources.McfReport_GetReportStrings_Состояние_выходов_защиты_после_рассчета + Environment.NewLine;
            for (int i = 0; i < prot.OutputCount; i++)
                result += string.Format("O{0}({2})={1}", i + 1, Outputs[i], prot.Outputs[i].Name) + Environment.NewLine;

            result += Environment.NewLine + Resources.McfReport_GetReportStrings_Значение_измерений_защиты_после_рассчета + Environment.NewLine;
            // Indexes Measures by the same count Parse used, so both must see the same protection.
            for (int i = 0; i < prot.LzgProtect.CalculatedMeasurands.Count; i++)
                result += string.Format("I{0}({2})={1:F4}", i + 1, Measures[i], prot.CalculatedMeasurands[i].Name) + Environment.NewLine;
            return result;

        }
    }
}
