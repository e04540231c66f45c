using System.Collections.Generic;

namespace Arm4.View
{
    /// <summary>
    /// Per-server independent binding, indexed by reservation number.
    /// </summary>
    interface IClientProtocol
    {
        List<ClientProtocolParamViewModel> Servers { get; set; }
        /// <summary>
        /// Получить самостоятельную привязку
        /// </summary>
        /// <param name="index">Индекс резервирования</param>
        /// <returns>Самостоятельний если true</returns>
        bool GetValue(int index);
        /// <summary>
        /// Установить самостоятелную привязку
        /// </summary>
        /// <param name="index">Индекс резервирования</param>
        /// <param name="value">Если true то самостоятелно иначе зависимо</param>
        void SetValue(int index, bool value);
        /// <summary>
        /// Получить редактироемость
        /// </summary>
        /// <param name="index">индекс резервирования</param>
        /// <returns>Редактируемо если true, иначе не редактируем</returns>
        bool GetValueEnabled(int index);
    }
}
