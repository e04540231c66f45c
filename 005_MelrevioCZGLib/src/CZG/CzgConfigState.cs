#region using

using MementoMaster;

#endregion

namespace Melrevio.CZGLib.CZG {
    /// <summary>
    /// Типы состояния конфигура в данной сборке ARM
    /// </summary>
    internal enum CzgConfigState {
        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        None,
        /// <summary>
        /// Загружается (использовать в LoadConfig)
        /// </summary>
        Loading,
        /// <summary>
        /// Работа в штатном режиме
        /// </summary>
        Work        
    }
}
