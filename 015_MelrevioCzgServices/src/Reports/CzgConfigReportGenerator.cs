using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CzgServices.Reports
{
    /// <summary>
    /// Какие отчёты по уставкам делать: сводный, полный или оба.
    /// </summary>
    [Flags]
    public enum ConfigReportTypes
    {
        None = 0,
        Summary = 1,
        Full = 2
    }

    /// <summary>
    /// Отчёт по уставкам конфигурации в файл. GenerateReport пишет файл (.txt - текстом, иначе
    /// docx) через CzgConfigSettingsTxtReportgenerator / CzgConfigUstavkaDocXReportGenerator и
    /// поднимает Completed, с ошибкой, если она была.
    /// </summary>
    public abstract class CzgConfigReportGenerator
    {
        public event AsyncCompletedEventHandler Completed;

        /// <summary>Файл последнего отчёта.</summary>
        public string FileName { get; protected set; }

        /// <summary>Версия сервера терминала, выводимая в шапке отчёта (может быть null).</summary>
        protected object ServVersion;

        public void GenerateReport(string fileName, ConfigReportTypes reportType)
        {
            FileName = fileName;
            Exception error = null;
            try
            {
                WriteReport(fileName, reportType);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            Completed?.Invoke(this, new AsyncCompletedEventArgs(error, false, null));
        }

        protected abstract void WriteReport(string fileName, ConfigReportTypes reportType);

        protected static bool IsTxt(string fileName)
        {
            return string.Equals(Path.GetExtension(fileName), ".txt", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Уставки одной группы конфигурации CzgConfig2 в файл.</summary>
        protected void WriteGroup(CzgConfig2 config, string fileName, int groupIndex)
        {
            if (IsTxt(fileName))
                new CzgConfigSettingsTxtReportgenerator { ServVersion = ServVersion }.GenerateReport2(config, fileName, true, groupIndex);
            else
                new CzgConfigUstavkaDocXReportGenerator { ServVersion = ServVersion }.GenerateReport2(config, fileName, groupIndex);
        }

        /// <summary>Уставки каждой группы: первая в fileName, остальные рядом с суффиксом "_N".</summary>
        protected void WriteAllGroups(CzgConfig2 config, string fileName)
        {
            var count = Math.Max(1, config.SettingSuiteList.Count);
            for (int i = 0; i < count; i++)
                WriteGroup(config, i == 0 ? fileName : Path.Combine(Path.GetDirectoryName(fileName) ?? string.Empty,
                    Path.GetFileNameWithoutExtension(fileName) + "_" + (i + 1) + Path.GetExtension(fileName)), i);
        }
    }

    /// <summary>Отчёт по уставкам конфигурации первого поколения (CZGConfig).</summary>
    public class CzgConfigUstavkaReportGenerator : CzgConfigReportGenerator
    {
        private readonly CZGConfig _config;

        public CzgConfigUstavkaReportGenerator(CZGConfig config)
        {
            _config = config;
        }

        protected override void WriteReport(string fileName, ConfigReportTypes reportType)
        {
            if (IsTxt(fileName))
                new CzgConfigUstavkaTxtReportGenerator().GenerateReport(_config, fileName, Encoding.Default);
            else
                new CzgConfigUstavkaDocXReportGenerator().GenerateReport(_config, fileName);
        }
    }

    /// <summary>Отчёт по уставкам активной группы конфигурации CzgConfig2.</summary>
    public class CzgConfigAdvancedReportGenerator : CzgConfigReportGenerator
    {
        protected readonly CzgConfig2 Config;

        public CzgConfigAdvancedReportGenerator(CzgConfig2 config)
        {
            Config = config;
        }

        protected override void WriteReport(string fileName, ConfigReportTypes reportType)
        {
            WriteGroup(Config, fileName, Config.SettingSuiteList.ActiveSettingsIndex);
        }
    }

    /// <summary>Отчёт по уставкам конфигурации 9.1 (CzgConfig2), уставки по всем группам.</summary>
    public class CZG91ConfigReportGenerator : CzgConfigAdvancedReportGenerator
    {
        public CZG91ConfigReportGenerator(CzgConfig2 config) : base(config)
        {
        }

        protected override void WriteReport(string fileName, ConfigReportTypes reportType)
        {
            WriteAllGroups(Config, fileName);
        }
    }

    /// <summary>
    /// Отчёт по уставкам, когда выключатели работают через несколько групп: уставки всех групп.
    /// </summary>
    public class CzgConfigAdvancedViklyuchateliReportGenerator : CzgConfigAdvancedReportGenerator
    {
        public CzgConfigAdvancedViklyuchateliReportGenerator(CzgConfig2 config) : base(config)
        {
        }

        protected override void WriteReport(string fileName, ConfigReportTypes reportType)
        {
            WriteAllGroups(Config, fileName);
        }
    }

    /// <summary>Сводный отчёт по уставкам (активная группа), с версией терминала в шапке.</summary>
    public class CzgConfigSummaryReportGenerator : CzgConfigAdvancedReportGenerator
    {
        public CzgConfigSummaryReportGenerator(CzgConfig2 config, object version, string fileName) : base(config)
        {
            ServVersion = version;
            FileName = fileName;
        }
    }

    /// <summary>
    /// Полный отчёт по уставкам (все группы), с версией терминала в шапке. Для почты при числе
    /// групп больше Features.MaxPageSettingsCount - только активная группа.
    /// </summary>
    public class CzgConfigFullReportGenerator : CzgConfigAdvancedReportGenerator
    {
        private readonly bool _isMailMaker;

        public CzgConfigFullReportGenerator(CzgConfig2 config, object version, string fileName, bool isMailMaker) : base(config)
        {
            ServVersion = version;
            FileName = fileName;
            _isMailMaker = isMailMaker;
        }

        protected override void WriteReport(string fileName, ConfigReportTypes reportType)
        {
            if (_isMailMaker && Config.SettingSuiteList.Count > Melrevio.CZGLib.Features.MaxPageSettingsCount)
                base.WriteReport(fileName, reportType);
            else
                WriteAllGroups(Config, fileName);
        }
    }
}
