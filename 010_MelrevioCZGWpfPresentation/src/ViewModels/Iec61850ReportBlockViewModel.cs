using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.Properties;
using Syrotec.AltFXtension;
using NLog;
using Version = Melrevio.CZGLib.CZG.Version.CZGVersion;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
	/// <summary>
	/// Модель представления блоков отчётов
	/// </summary>
	public partial class Iec61850ReportBlockViewModel : ViewModelBase
	{
		#region Closures

		/// <summary>
		/// Модель отображения элементов списка блоков отчётов
		/// </summary>
		public class ReportBlockItemModel
		{
			/// <summary>
			/// Заголовок
			/// </summary>
			public string Title { get; set; }
			/// <summary>
			/// Индекс
			/// </summary>
			public int Index { get; set; }
			/// <summary>
			/// Блок отчётов
			/// </summary>
			public ReportBlock ReportBlock { get; set; }
		}

		#endregion Closures

		#region Properties

		/// <summary>
		/// Список блоков отчётов
		/// </summary>
		public List<ReportBlockItemModel> ReportBlockList { get; private set; }

		ReportBlockItemModel _currentReportBlockItem;
		/// <summary>
		/// Текущий блок отчётов
		/// </summary>
		public ReportBlockItemModel CurrentReportBlockItem
		{
			get
			{
				return _currentReportBlockItem;
			}
			set
			{
				_currentReportBlockItem = value;
				// Maybe gives null when no item is selected. The settings panel then gets a null
				// block and hides itself in its UpdateProperties.
				CurrentReportBlockSettings.ReportBlock = _currentReportBlockItem.Maybe(x => x.ReportBlock);
				NotifyPropertyChanged("CurrentReportBlockItem");
			}
		}

		/// <summary>
		/// Модель представления параметров блоков отчётов
		/// </summary>
		public ReportBlockSettingsViewModel CurrentReportBlockSettings { get; private set; }

		#endregion Properties
		/// <summary>
		/// Сосздаёт объект класса <see cref="Iec61850ReportBlockViewModel"/>
		/// </summary>
		public Iec61850ReportBlockViewModel()
		{
			ViewName = Resources.Iec61850ReportBlockViewModel_Iec61850ReportBlockViewModel_Блоки_отчётов_IEC61850;
			ViewDescription = Resources.Iec61850ReportBlockViewModel_Iec61850ReportBlockViewModel_Конфигурирование_блоков_отчётов_IEC61850;
			ViewImageFileName = "otchet.png";
			AddChild(CurrentReportBlockSettings = new ReportBlockSettingsViewModel(this));
		}

		/// <summary>
		/// Обновляет свойства
		/// </summary>
		protected override void UpdateProperties()
		{
			base.UpdateProperties();
			// Without IEC 61850 settings the list and the selection keep their previous values.
			if (CzgConfig.Iec61850Settings == null) return;
			var allReportBlockList = CzgConfig.Iec61850Settings.ReportBlocks;
			ReportBlockList = allReportBlockList
				.Select(item => new ReportBlockItemModel { Title = item.Name, ReportBlock = item })
				.ToList();

			// The item models are rebuilt on every update, so the old selection is found again by
			// its block's position in the settings list. If that block is gone, the first item is
			// selected, or null when the list is empty.
			var oldReportBlock = CurrentReportBlockItem.Maybe(x => x.ReportBlock);
			CurrentReportBlockItem = oldReportBlock.In(allReportBlockList) && ReportBlockList.Count > allReportBlockList.IndexOf(oldReportBlock)
				? ReportBlockList[allReportBlockList.IndexOf(oldReportBlock)]
				: ReportBlockList.FirstOrDefault();
		}

		/// <summary>
		/// Уведомляет модель отображения об изменении имени текущего блока отчётов GOOSE
		/// </summary>
		internal void NotifyCurrentReportBlockNameChanged()
		{
			// Rebuilds the item list so the title shows the new name. Resetting the current item
			// pushes the block into the settings panel again, which refreshes it.
			Update();
		}

		#region BL AddReportBlock

		/// <summary>
		/// Выполняет команду добавления блока отчётов GOOSE
		/// </summary>
		void ExecuteAddReportBlockCommand()
		{
			// Runs as an undoable command over the block collection. The new block comes back
			// through the out parameter but is not used here.
			ExecuteCommand(Resources.Iec61850ReportBlockViewModel_ExecuteAddReportBlockCommand_Добавление_блока_отчётов_GOOSE).WithArguments(CzgConfig.Iec61850Settings.ReportBlocks).Action(reportBlockList =>
			{
				ReportBlock newReportBlock;
				CzgConfig.Iec61850Settings.ReportBlocks.Add(reportBlockList, out newReportBlock);
			});
		}

		#endregion

		#region Command RemoveSelectedReportBlock
		/// <summary>
		/// Возвращает значение, определяющее доступность выполнения команды для выделенного блока отчётов GOOSE
		/// </summary>
		/// <returns></returns>
		bool GetRemoveSelectedReportBlockCommandEnabled()
		{
			// Disabled while the view is refreshing, so the selection cannot be stale when
			// removing.
			return CurrentReportBlockItem != null && !IsUpdating;
		}

		/// <summary>
		/// Выполняет команду удаления блоков отчётов GOOSE
		/// </summary>
		void ExecuteRemoveSelectedReportBlockCommand()
		{
			// The block to remove is captured when the command runs, not when it was created.
			ExecuteCommand(Resources.Iec61850ReportBlockViewModel_ExecuteRemoveSelectedReportBlockCommand_Удаление_блоков_отчётов_GOOSE)
				.WithArguments(new
				{
					reportBlocks = CzgConfig.Iec61850Settings.ReportBlocks,
					removingReportBlock = CurrentReportBlockItem.ReportBlock
				}).Action(args => args.reportBlocks.Remove(args.removingReportBlock));
		}
		#endregion
	}
}
