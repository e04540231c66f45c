/*
 * Writes a terminal's setting values to a report file, picking the writer from the configuration
 * type and the file kind. A configuration that is not a CzgConfig2 goes to the older text or DocX
 * generator, chosen by IsTxt on the file name. A CzgConfig2 is passed to the base class's
 * WriteGroup for its active setting group, or to WriteAllGroups.
 */
using System.Text;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Reports;

namespace Melrevio.ARM
{
    /// <summary>
    /// Промежуточный отчёт по уставкам терминала при экспорте уставок: уставки конфигурации
    /// терминала в файл. skipInactiveGroups - только активная группа ("Skip"), иначе все группы
    /// ("No_Skip").
    /// </summary>
    public class IntermidateUstavkaExportReportGenerator : CzgConfigReportGenerator
    {
        private readonly Terminal _terminal;
        private readonly bool _skipInactiveGroups;

        public IntermidateUstavkaExportReportGenerator(Terminal terminal, bool skipInactiveGroups = true)
        {
            _terminal = terminal;
            _skipInactiveGroups = skipInactiveGroups;
            ServVersion = terminal.Version;
        }

        protected override void WriteReport(string fileName, ConfigReportTypes reportType)
        {
            // The as-cast gives null for any other configuration type, which sends it to the older
            // writers. Their explicit cast then expects a CZGConfig, and only the DocX writer
            // receives the ServVersion copied from the terminal in the constructor.
            var config2 = _terminal.Config as CzgConfig2;
            if (config2 == null) {
                if (IsTxt(fileName))
                    new CzgConfigUstavkaTxtReportGenerator().GenerateReport((CZGConfig)_terminal.Config, fileName, Encoding.Default);
                else
                    new CzgConfigUstavkaDocXReportGenerator { ServVersion = ServVersion }.GenerateReport((CZGConfig)_terminal.Config, fileName);
            } else if (_skipInactiveGroups) {
                WriteGroup(config2, fileName, config2.SettingSuiteList.ActiveSettingsIndex);
            } else {
                WriteAllGroups(config2, fileName);
            }
        }
    }
}
