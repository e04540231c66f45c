#region using

using System;

#endregion

namespace Melrevio.CZGLib.CZG {
    /// <summary>
    /// Доступные для использования языки (интерфейса) для данной конфигурации.
    /// </summary>
    [Flags]
    public enum CzgLangsMask {
        /// <summary>Русский: ISO_639-1: ru</summary>
        Ru = 1,

        /// <summary>Английский: ISO_639-1: en</summary>
        En = 2,

        /// <summary>Испанский: ISO_639-1: es</summary>
        Es = 4,
    }

    /// <summary>
    /// Тип определения интерфейса для любого объекта
    /// </summary>
    public enum CZGInterfaceIndex {
        /// <summary>
        /// Com1: Внешний порт 1
        /// </summary>
        Com1 = 0,

        /// <summary>
        /// Com2: Внешний порт 2
        /// </summary>
        Com2 = 1,

        /// <summary>
        /// USB
        /// </summary>
        Usb = 2,

        /// <summary>
        /// TCP/IP – Ethernet
        /// </summary>
        Ethernet = 3
    }

    /// <summary>
    /// Тип проверки (прежде всего таблиц сигналов) в этой сборке на данный момент
    /// </summary>
    public enum CZGCheckType {
        /// <summary>
        /// Все проверки
        /// </summary>
        All = 0,

        /// <summary>
        /// Выходной сигнал ЛС
        /// </summary>
        LS_OUT = 1,

        /// <summary>
        /// Входной сигнал ЛС
        /// </summary>
        LS_SIGN = 2,

        /// <summary>
        /// Параметры ЛС
        /// </summary>
        LS_PRC = 3,

        /// <summary>
        /// Выходной сигнал ВЛС
        /// </summary>
        VS_OUT = 4,

        /// <summary>
        /// Входной сигнал ВЛС
        /// </summary>
        VS_SIGN = 5,

        /// <summary>
        /// Параметры ВЛС
        /// </summary>
        VS_PRC = 6
    }
}
