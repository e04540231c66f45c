/*
 * Opens the workbook in a new Excel instance with link-update prompts and alerts turned off. It
 * runs the calculated measurings parser and the chain names parser on sheets chosen by fixed
 * Russian names, and packs their lists into ExcelConfigData. A missing sheet is logged as an error
 * and its parser is skipped. Excel is quit and the log is copied to the message list in the
 * finally block, so GetMessages reflects the latest call even when it throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.CzgServices.CZGImport;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.CooperationConfigWithExcel.ConfigSections;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CzgServices.Reports;

using Excel = Microsoft.Office.Interop.Excel;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CzgServices.CooperationConfigWithExcel
{
    internal class ExcelConfigParser
    {
        private List<WorkerMessage> _messages = new List<WorkerMessage>();
        
        public ExcelConfigData ReadFromFile(string fileName, Melrevio.CZGLib.CZG2.CzgConfig2 czgConfig)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            if (!File.Exists(fileName)) throw new FileNotFoundException(Resources.FileCouldNotBeFound, fileName);

            // Each call starts its own Excel process; the finally block shuts it down.
            var _application = new ApplicationClass();
            var log = new SheetParserLog();
            log.Clear();

            try
            {
                _application.AskToUpdateLinks = false;
                _application.DisplayAlerts = false;
                var workbook = _application.Workbooks.Open(Path.GetFullPath(fileName), true);

                // Sheet names are gathered once so the helper below can check that a sheet exists
                // before fetching it.
                var sheetNames = workbook.Sheets.Cast<Excel.Worksheet>().Select(item => item.Name).ToList();
                
                Action<ExcelFunctionalSchemeSheetParser, string> AddSheetParser = (parser, sheetName) =>
                {
                    if (!sheetNames.Contains(sheetName))
                    {
                        log.Error(sheetName, Resources.ExcelCooperation_NoSheetFoundBook);
                        return;
                    }
                    // The parser receives the target config. Null is passed as metadata, so these
                    // parsers must not rely on it.
                    parser.czgConfig2 = czgConfig;
                    parser.Read(workbook.GetSheet(sheetName), null);
                };

                var ConfigCalculatedMeasurings = new CalculatedMeasuringsSheetParser(log);

                AddSheetParser(ConfigCalculatedMeasurings, "Вычисляемые величины");

                var ConfigChainsNames = new ChainsNamesSheetParser(log);

                AddSheetParser(ConfigChainsNames, "Наименования цепей");

                // The CalculatedMeasurings setter copies the parser's list, and a null list yields
                // an empty one.
                var result = new ExcelConfigData()
                    {
                        CalculatedMeasurings = ConfigCalculatedMeasurings.calculatedMeasuringList,
                        ChainsReceptNames = ConfigChainsNames.chainsReceptNamesList,
                        ChainsOutputNames = ConfigChainsNames.chainsOutputNamesList
                    };

                return result;
            }
            finally
            {
                _application.Quit();
                // Messages are replaced on every call, not accumulated across calls.
                _messages.Clear();
                _messages.AddRange(log.Messages);
            }
        }

        public IEnumerable<WorkerMessage> GetMessages()
        {
            // The read-only view wraps the live list, so a later ReadFromFile changes what earlier
            // callers see.
            return _messages.AsReadOnly();
        }
    }
}
