using System.IO;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARM
{
    /// <summary>
    /// Пакет уставок терминала: файл конфигурации терминала, записанный для экспорта уставок.
    /// </summary>
    public class CzgPackGenerator
    {
        private readonly Terminal _terminal;

        public CzgPackGenerator(Terminal terminal)
        {
            _terminal = terminal;
        }

        /// <summary>
        /// Записывает конфигурацию терминала (czg) в fileName, при null - во временный файл.
        /// Файл временный: вызывающий удаляет его.
        /// </summary>
        public CzgPack GenerateUstavkaForTerminal(Terminal terminal, string fileName)
        {
            terminal = terminal ?? _terminal;
            var name = fileName ?? Path.Combine(Path.GetTempPath(), Path.GetFileName(terminal.FullLocalConfigName));
            terminal.Config.SaveCzgTo(name, true);
            return new CzgPack { FullConfigurationName = name };
        }
    }

    /// <summary>Записанный пакет уставок.</summary>
    public class CzgPack
    {
        public string FullConfigurationName { get; set; }
    }
}
