using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGLib.CZG2
{
    // Members of the configuration that the formula lists of CalcMeasServices read and that no
    // other file of the configuration holds.
    public partial class CzgConfig2
    {
        /// <summary>
        /// Элементы АСТУ конфигурации. Ни один загрузчик их не создаёт, поэтому список пуст, и
        /// фазы коммутационного аппарата в формулах не предлагаются.
        /// </summary>
        public List<object> AstuElementLists { get; } = new List<object>();

        /// <summary>
        /// Сигналы MMS МЭК 61850 конфигурации; в формулах предлагаются те, что входят в набор данных.
        /// </summary>
        public List<Iec61850MMSSignal> IEC61850MMSSignalsList { get; } = new List<Iec61850MMSSignal>();

        /// <summary>
        /// Виртуальные входы: пакеты принимаемых GOOSE, по порядку.
        /// </summary>
        public PacketSettingsList VirtualIos => Iec61850Settings.InGooseSettings.PacketSettings;
    }

    /// <summary>
    /// Фаза АСТУ с её элементами управления.
    /// </summary>
    public class CZGASTUPhase2
    {
        public List<object> ControlElements { get; } = new List<object>();
    }

    /// <summary>
    /// Элемент управления фазы АСТУ: выходы.
    /// </summary>
    public class ASTUOutputsElements
    {
    }

    /// <summary>
    /// Сигнал MMS МЭК 61850: имя и набор данных, в который он входит (null - ни в какой).
    /// </summary>
    public class Iec61850MMSSignal
    {
        public string SignalName { get; set; }

        public IecDataSet DataSetInfo { get; set; }
    }
}
