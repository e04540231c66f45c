using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    /// <summary>
    /// Модель представления блоков отчётов
    /// </summary>
    public partial class Iec61850ReportBlockViewModel
    {
        /// <summary>
        /// Модель представления опций передачи отчётов
        /// </summary>
        public class ReportTransferOptionViewModel : ObservableObject
        {
            #region Fields
            readonly ReportBlockSettingsViewModel _owner;
            bool _checked;

            #endregion Fields
            #region Properties
            /// <summary>
            /// Возвращает наименование опции
            /// </summary>
            public string Name { get; private set; }
            /// <summary>
            /// Возвращает и устанавливает состояние
            /// </summary>
            public bool Checked
            {
                get 
                { 
                    return _checked; 
                }
                set 
				{
					// Stored before the owner is told, so the owner reads the new state when it
					// builds the command.
					_checked = value;
					// This runs on every write, including writes made by the owner's own refresh;
					// the owner records a command only for user edits.
					_owner.NotitifyReportOptionStateChanged(this); 
					NotifyPropertyChanged("Checked"); 
				}
            }
            /// <summary>
            /// Возвращает опцию
            /// </summary>
            public ReportTransferOptions Option { get; private set; }

            #endregion Properties

            #region Constructors

            /// <summary>
            /// Создаёт объект класса <see cref="ReportTransferOptionViewModel"/>
            /// </summary>
            public ReportTransferOptionViewModel(ReportBlockSettingsViewModel owner, ReportTransferOptions options, string name)
            {
				_owner = owner;
                Option = options;
                Name = name;
            }
            #endregion Constructors
        }
    }
}
