using System;
using System.IO;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARM {
    public sealed partial class MainForm {
        /// <summary>Выбор параметров уставок для отчёта по уставкам.</summary>
        private readonly LoadSettings loadSettings = new LoadSettings();

        /// <summary>Число выключателей, отмеченных активными через несколько групп уставок.</summary>
        private int returnMarkedActiveGroups() {
            return loadSettings.AdvancedFilteredUstavkaParamsSelector.amount_of_Active_Aplicated_Switches;
        }

        /// <summary>Печать текстового отчёта по уставкам (в потоке формы); файл временный.</summary>
        private void btnPrintReportHandler(Terminal terminal, string fileName) {
            Invoke(new Action(() => PrintSettings(fileName)));
        }

        /// <summary>
        /// Текстовый отчёт по уставкам записан: { терминал, файл, true - сохранён пользователем
        /// через диалог (тогда сообщаем об этом) или null }.
        /// </summary>
        private void GenerateTxtSettingsReportHandler(object[] args) {
            var fileName = (string)args[1];
            if (args[2] is bool && (bool)args[2] && File.Exists(fileName)) {
                Common.Common.ShowInfo(string.Format(Resources.MainForm_FileSuccessfullySaved, Resources.MainForm_SettingsReport));
            }
        }
    }
}
