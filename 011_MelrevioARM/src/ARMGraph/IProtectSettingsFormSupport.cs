using System;
using System.Windows.Forms;

namespace Melrevio.ARM.ARMGraph
{
    /// <summary>
    /// Интерфейс на получение формы настроек
    /// </summary>
    internal interface IProtectSettingsFormSupport
    {
        /// <summary>
        /// Форма для настроек
        /// </summary>
        Form SettingForm { get; set; }
        /// <summary>
        /// Показ формы
        /// </summary>
        void ShowForm();
        /// <summary>
        /// Событие об изменении настроек
        /// </summary>
        event EventHandler ChangeSettingsHandler;
    }
}
