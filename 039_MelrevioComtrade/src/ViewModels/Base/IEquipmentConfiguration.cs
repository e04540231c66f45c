/*
 * Declares what a view model editing a list of equipment in a CzgConfig2 must provide. That covers
 * the list, the current selection, the config, a refresh, and create, delete and reorder
 * operations acting on the selection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.Comtrade.ViewModels.Base
{
    /// <summary>
    /// Интерфейс для выполнения базовых операций над конфигурацией CzgConfig для электрооборудования
    /// </summary>
    interface IEquipmentConfiguration<T> where T : ElectricalEquipmentViewModel
    {
        IList<T> ElectricalEquipments { get; set; }

        T SelectedEquipment { get; set; }

        CzgConfig2 Config { get; set; }

        void Update();

        void CreateNew();

        void DeleteSelection();

        void SwapWithNext();

        void SwapWithPrevious();
    }

    /// <summary>
    /// Lets an object raise change notifications about its signals through a separate event, apart
    /// from the usual PropertyChanged.
    /// </summary>
    public interface IImosPropertyChanged
    {
        event PropertyChangedEventHandler ImosPropertyChanged;
    }
}
