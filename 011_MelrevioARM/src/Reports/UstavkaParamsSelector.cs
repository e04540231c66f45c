namespace Melrevio.ARM
{
    /// <summary>
    /// Выбор параметров уставок для отчёта: сколько выключателей применено (активно) через
    /// несколько групп уставок.
    /// </summary>
    public class LoadSettings
    {
        public AdvancedFilteredUstavkaParamsSelector AdvancedFilteredUstavkaParamsSelector { get; } = new AdvancedFilteredUstavkaParamsSelector();
    }

    public class AdvancedFilteredUstavkaParamsSelector
    {
        /// <summary>Число активных применённых выключателей.</summary>
        public int amount_of_Active_Aplicated_Switches { get; set; }
    }
}
