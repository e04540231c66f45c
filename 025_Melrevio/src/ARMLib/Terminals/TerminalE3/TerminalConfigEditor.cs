namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    /// <summary>
    /// Настройки редактора уставок терминала, которые читает отчёт по уставкам АРМ.
    /// </summary>
    public class TerminalConfigEditor
    {
        public EzcadConfiguration ezcadConfiguration { get; } = new EzcadConfiguration();

        /// <summary>Нужен ли экспорт уставок при отчёте.</summary>
        public bool NeedUstavkaExport { get; set; }

        public class EzcadConfiguration
        {
            /// <summary>1 - писать отчёт уставок в папку конфигурации.</summary>
            public int WriteUCComtrade { get; set; }

            public ParametersData Parameters { get; } = new ParametersData();
        }

        public class ParametersData
        {
            /// <summary>Уровень функциональности рабочего места (Terminal.TerminalFunctionalityId).</summary>
            public int FunctionalWSId { get; set; }
        }
    }
}
