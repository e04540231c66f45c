/*
 * Exposes the commands that add and remove report blocks; each command is created on first access
 * and kept in its field, so every later read returns the same instance. After either action runs,
 * Update is called so that the block list and the current selection are rebuilt from the
 * configuration.
 */
using System.Windows;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.Properties;
using Syrotec.AltFXtension;
using NLog;
using System.Windows.Input;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
	/// <summary>
	/// Модель представления блоков отчётов
	/// </summary>
	public partial class Iec61850ReportBlockViewModel : ViewModelBase
	{
		DelegateCommand _addReportBlockCommand;
		DelegateCommand _removeSelectedReportBlockCommand;

		/// <summary>
		/// Добавляет блок отчётов
		/// </summary>
		public ICommand AddReportBlockCommand
		{
			get
			{
				// Adding a block is enabled only when a configuration is loaded, no update is in
				// progress and at least one IEC 61850 data set exists.
				return _addReportBlockCommand ??
					(_addReportBlockCommand = new DelegateCommand(() =>
					{
					        ExecuteAddReportBlockCommand();
					        Update();
						},
						() => CzgConfig != null &&
							  !IsUpdating &&
							  CzgConfig.Iec61850Settings != null &&
							  CzgConfig.Iec61850Settings.DataSets != null &&
							  CzgConfig.Iec61850Settings.DataSets.Count > 0));
			}
		}
		/// <summary>
		/// Удаляет блок отчётов
		/// </summary>
		public ICommand RemoveSelectedReportBlockCommand
		{
			get
			{
				return _removeSelectedReportBlockCommand ??
					(_removeSelectedReportBlockCommand = new DelegateCommand(() =>
						{
							ExecuteRemoveSelectedReportBlockCommand();
							Update();
						},
						GetRemoveSelectedReportBlockCommandEnabled));
			}
		}
	}
}
