/*
 * Holds display data for switch keys as two PageViewModel classes. One describes a key without
 * buttons by section, key name, position name, a first-turn flag, a position number and an offset.
 * The other pairs a button number and two names with a Telerik DelegateCommand supplied by the
 * caller. The properties are plain auto-properties, so only UpdateOnProperty announces changes,
 * and only for two of them.
 */
using Arm4.Model;
using Arm4.View;
using System.Runtime.CompilerServices;

namespace Arm4.Model.ESwitchKeys
{
    /// <summary>
    /// Класс ключа без кнопок кратчайшего пути
    /// </summary>
    class ESwitchKeyTypeNoButtonModel : PageViewModel
    {
        /// <summary>
        /// переключали первый раз? 
        /// </summary>
        public bool StateFirstTurned { get; set; }
        /// <summary>
        /// ЭЦК-код ключа
        /// </summary>
        public int PositionEck { get; set; }
        /// <summary>
        /// Смещение
        /// </summary>
        public int OffsetWord
        {
            get;
            set;
        }

        public string NameSection
        {
            get;
            set;
        }

        public string KeyName { get; set; }

        public string NamePositionKey { get; set; }

        public ESwitchKeyTypeNoButtonModel(string nameSection, string nameKey, string namePosition, bool posStateFirstTurned, int indexPos, int offsetWord)
        {
            NameSection = nameSection;
            KeyName = nameKey;
            NamePositionKey = namePosition;
            StateFirstTurned = posStateFirstTurned;
            PositionEck = indexPos;
            OffsetWord = offsetWord;
        }

        /// <summary>
        /// Leaves the strings null and the numbers zero until they are set.
        /// </summary>
        public ESwitchKeyTypeNoButtonModel() { }

        /// <summary>
        /// Passes the two names to the inherited OnPropertyChanged; call it after changing
        /// StateFirstTurned or PositionEck.
        /// </summary>
        public void UpdateOnProperty()
        {
            OnPropertyChanged("StateFirstTurned");
            OnPropertyChanged("PositionEck");
        }
    }

    class ESwitchKeyTypeButtonModel : PageViewModel
    {

        public int NumberKey { get; set; }

        public string NameButton { get; set; }

        public string Button { get; set; }

        /// <summary>
        /// Get-only, so the command given to the constructor stays fixed.
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand ClickCommand { get; }

        public ESwitchKeyTypeButtonModel(int number, string nameButton, string button, Telerik.Windows.Controls.DelegateCommand command)
        {
            NumberKey = number;
            NameButton = nameButton;
            Button = button;
            ClickCommand = command;
        }
    }
}
