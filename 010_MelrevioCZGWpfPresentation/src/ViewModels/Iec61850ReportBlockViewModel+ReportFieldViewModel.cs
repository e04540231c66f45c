using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
	/// <summary>
	/// Модель представления блоков отчётов
	/// </summary>
	public partial class Iec61850ReportBlockViewModel
	{
		/// <summary>
		/// Модель представления полей
		/// </summary>
		public class ReportFieldViewModel : ObservableObject
		{
			#region Fields
			readonly ReportBlockSettingsViewModel _owner;
			bool _checked;

			#endregion Fields
			#region Properties
			/// <summary>
			/// Возвращает наименование поля
			/// </summary>
			public string FieldName { get; private set; }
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
					// This runs on every write, including writes made by the owner's own refresh.
					_owner.NotifyReportFieldStateChanged(this);
					NotifyPropertyChanged("Checked");
				}
			}
			/// <summary>
			/// Возвращает представляемое поле
			/// </summary>
			public ReportFields Field { get; private set; }

			#endregion Properties

			#region Constructors

			/// <summary>
			/// Создаёт объект класса <see cref="ReportFieldViewModel"/>
			/// </summary>
			public ReportFieldViewModel(ReportBlockSettingsViewModel owner, ReportFields field, string fieldName)
			{
				_owner = owner;
				Field = field;
				FieldName = fieldName;
			}
			#endregion Constructors
		}
	}
}
