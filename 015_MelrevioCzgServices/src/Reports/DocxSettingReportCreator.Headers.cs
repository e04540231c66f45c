/*
 * Builds the rows of a WordprocessingML (DOCX) settings report: table header rows written straight
 * to an XmlWriter, and the label/value pairs that head the report. RowStarter opens a w:tr element
 * with its row properties and leaves it open. Each header writer then adds its cells through
 * DocxXmlHelpers.WriteCell and closes the row with one WriteEndElement, so every RowStarter call
 * must be matched by exactly one end. GenerateReport lazily yields two-string rows built from the
 * configuration, the client report, version data and the optional SystemInfo entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.DocxGenerator;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports {
    public partial class DocxSettingReportCreator : DocxCreator {
       
        /// <summary>
        /// Writes one header row whose cells get a last WriteCell argument of 2 or of a total taken
        /// from the configured blocks.
        /// </summary>
        private void WriteDisplayMatrixHeader(XmlWriter writer, IEnumerable<string> cells) {
            RowStarter(writer, 0);
            int totalCount = 0;
            // Indication blocks add their ColumnsCount, binary-output blocks add one each, and
            // other block types add nothing; for example, one indication block with 3 columns plus
            // two binary outputs gives totalCount 5.
            foreach (var block in _config.BlockList) {
                switch (block.BlockType) {
                    case LzgBlockType2.Module_Indication:
                        totalCount += ((LzgIndicationBlock)block.LzgBlock).ColumnsCount;
                        break;
                    case LzgBlockType2.Module_BinaryOutput:
                        totalCount++;
                        break;
                }
            }
            // i counts only non-empty cells, so empty cells neither use up the first two slots nor
            // shift later ones; with totalCount 5, the cells "A", "B", "", "C" get 2, 2, 1 and 5.
            int i = 0;
            foreach (var sb in cells) {
                if (!string.IsNullOrEmpty(sb)) {
                    DocxXmlHelpers.WriteCell(writer, sb, false, i < 2 ? 2 : totalCount);
                    i++;
                } else {
                    DocxXmlHelpers.WriteCell(writer, sb, false, 1);
                }
            }
            // Closes the w:tr left open by RowStarter; the w:trPr inside it was already closed
            // there.
            writer.WriteEndElement();
        }

        private void WriteBlockHeader(XmlWriter writer, IEnumerable<string> cells) {
            RowStarter(writer, 0);
            // Materialising the sequence gives each cell an index, and the index decides the value
            // passed to WriteCell.
            var array = cells.ToArray();
            for (var i = 0; i < array.Length; i++) DocxXmlHelpers.WriteCell(writer, array[i], false, i.In(0, 4) ? 2 : 1);
            writer.WriteEndElement();
        }

        /// <summary>
        /// With hRule "atLeast", the height in w:val is a minimum, so the default 0 lets the cell
        /// content set the row height. The prefix "w" on the attributes resolves to the namespace
        /// declared on the enclosing elements.
        /// </summary>
        private void RowStarter(XmlWriter writer, int rowHeight = 0) {
            writer.WriteStartElement("w", "tr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            writer.WriteStartElement("w", "trPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            writer.WriteStartElement("w", "trHeight", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            writer.WriteAttributeString("w", "val", null, rowHeight.ToString());
            writer.WriteAttributeString("w", "hRule", null, "atLeast");
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// This is an iterator, so nothing runs until it is enumerated. The creation timestamp is
        /// taken at that moment, in a fixed dd.MM.yyyy HH:mm:ss pattern with invariant culture.
        /// </summary>
        public override IEnumerable<IEnumerable<string>> GenerateReport() {
            yield return new[] {
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CreationDate,
                DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture)
            };
            foreach (var ms in _config.GetClientReport()) yield return new[] {ms.Key, ms.Value};
            // Older configurations report ActiveSetting, or an empty string when it is null.
            // Others report the name of the suite at ActiveSettingsIndex, or "0" when the suite
            // list holds one entry or none.
            if (!_config.Is4507OrHigher()) yield return new[] {Resources.TerminalSettingsTxtReportGenerator_GenerateReport2_ActiveSettingSet, ActiveSetting == null ? string.Empty : ActiveSetting.ToString()};
            else yield return new[] {Resources.DocXSettingsReport_ActiveSettingGroup, _config.SettingSuiteList.Count <= 1 ? "0" : _config.SettingSuiteList[_config.SettingSuiteList.ActiveSettingsIndex].Name};
            // The server version row is left out when ServVersion is null or its text is empty.
            if (!string.IsNullOrEmpty ( ServVersion?.ToString ( ) ) ) yield return new[] {
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ServerVersion, ServVersion.ToString()
            };
            yield return new[] {
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SettingsGenerationProgram,
                Application.ProductName
            };
            yield return new[] {
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_GenaratorVersion,
                Application.ProductVersion
            };
            if (_config.CzgVersion >= "4.0.3.0") {
                yield return new[] {
                    Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ConfigCreatedIn,
                    _config.User.OwnerUser.AppName
                };
                yield return new[] {
                    Resources.TerminalSettingsDocXReportGenerator_GenerateReport_GeneratorVer,
                    _config.User.OwnerUser.AppVersion
                };
                yield return new[] {
                    Resources.TerminalSettingsDocXReportGenerator_GenerateReport_User,
                    _config.User.OwnerUser.UserName
                };
            }
            // Every SystemInfo row looks up its key with FirstOrDefault, and ?? turns a null Value
            // into an empty string, so such a row is still written with a blank value.
            if (SystemInfo != null) {
                yield return new[] {
                    Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_StructVersion,
                    (SystemInfo.FirstOrDefault(a => a.Key == "StructVersion").Value ?? string.Empty)
                };
                yield return new[] {
                    Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_TurnOffTime,
                    (SystemInfo.FirstOrDefault(a => a.Key == "TurnOffTime").Value ?? string.Empty)
                };
                yield return new[]
                    {
                        Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_TurnOnTime,
                        (SystemInfo.FirstOrDefault(a => a.Key == "TurnOnTime").Value ?? string.Empty)
                    };

                yield return new[]
                    {
                        Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_FreeMem,
                        (SystemInfo.FirstOrDefault(a => a.Key == "MemSize").Value ?? string.Empty)
                    };

                yield return new[]
                    {
                        Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_AvailMem,
                        (SystemInfo.FirstOrDefault(a => a.Key == "FreeMemory").Value ?? string.Empty)
                    };
                yield return new[]
                    {
                        Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_CFSize,
                        (SystemInfo.FirstOrDefault(a => a.Key == "CFSize").Value ?? string.Empty)
                    };
                yield return new[]
                    {
                        Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_CFFreeMem,
                        (SystemInfo.FirstOrDefault(a => a.Key == "FreeCFSpace").Value ?? string.Empty)
                    };
                // Temperature rows appear only when the configuration reports the matching sensor.
                if (_config.HasCPUTempSensor)
                    yield return new[]
                    {
                        Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_CPUTemperature,
                        (SystemInfo.FirstOrDefault(a => a.Key == "CPUTemperature").Value ?? string.Empty)
                    };

                if (_config.HasBoardTempSensor)
                    yield return new[]
                    {
                        Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_BoardTemperature,
                        (SystemInfo.FirstOrDefault(a => a.Key == "BoardTemperature").Value ?? string.Empty)
                    };

                // Joins VerCore and the Revision entry with a dot; VerCore 5 and Revision "12"
                // give "5.12", and a missing Revision gives "5.".
                yield return new[]
                    {
                        Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Версия_сборки_программы__,
                        $"{_config.VerCore}.{(SystemInfo.FirstOrDefault(a => a.Key == "Revision").Value ?? string.Empty)}"
                    };
            }
        }
    }
}
