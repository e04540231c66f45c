using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using static IEC61850.CidEnums;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Row of a data set editor: a signal with its selection state, position in the data set, and
    /// grouping.
    /// </summary>
    public interface IDataSetViewModel
    {
        /// <summary>
        /// Заголовок сигнала
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Выбран ли сигнал
        /// </summary>
        bool Selected { get; set; }

        /// <summary>
        /// Разрешен ли сигнал
        /// </summary>
        bool Allowed { get; set; }

        /// <summary>
        /// Сигнал
        /// </summary>
        object Signal { get; }

        /// <summary>
        /// Индекс, где находится сигнал в DataSet'е
        /// </summary>
        int DataSetSignalsIndex { get; set; }

        /// <summary>
        /// Индекс отображения в списке
        /// </summary>
        int DisplayIndex { get; }

        /// <summary>
        /// Тип группы
        /// </summary>
        int GroupIndex { get; }
        /// <summary>
        /// Display name for the group given by GroupIndex.
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// Размерность сигнала
        /// </summary>
        LZGUnit MeasuringUnit { get; set; }

        /// <summary>
        /// Создатель (тип сигнала) 
        /// </summary>
        Originator Originator { get; set; }

        /// <summary>
        /// Тип блока, для которого передается DataSet
        /// </summary>
        IecDataSetType DataSetType { get; }

        /// <summary>
        /// Копируемый DataSet для синхронизации
        /// </summary>
        SyncDataSet SyncDataSet { get; set; }

        /// <summary>
        /// Источник сигнала
        /// </summary>
        string SourceSignal { get; set; }

        /// <summary>
        /// Тип выбранного источника сигнала
        /// </summary>
        ObjectTypesEnum TypeSourceSignal { get; set; }

        /// <summary>
        /// Строка сигнала с порядковым номером в наборе данных
        /// </summary>
        string TitleWithNumber { get; }
    }
}
