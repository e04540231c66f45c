/*
 * Edits one report block at a time: the owner assigns ReportBlock, which calls Update, and each
 * property setter validates its input, applies the change to the block through ExecuteCommand only
 * when FromUser is true, and then raises change notifications. The report type, buffer type and
 * instance count setters sum CountOfCopyReportBlock over buffered and unbuffered blocks and
 * compare the sums with half of MaxReportCount. When that check fails they return without changing
 * anything. Initialize builds the property rows from the configuration version and auto data model
 * support. UpdateProperties then refreshes item sources, check boxes, visibility and
 * pre-configured client rows from the current block, and the field and option view models call
 * back in here when a box is toggled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.Properties;
using Syrotec.AltFXtension;
using NLog;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
	/// <summary>
	/// Модель представления блоков отчётов
	/// </summary>
	public partial class Iec61850ReportBlockViewModel
	{
		/// <summary>
		/// Модель представления параметров блоков отчётов
		/// </summary>
		public class ReportBlockSettingsViewModel : ViewModelBase
		{
			/// <summary>
			/// GetReportTypes indexes this dictionary directly, so every ReportType value it offers
			/// needs an entry here or a KeyNotFoundException is thrown.
			/// </summary>
			readonly Dictionary<ReportType, string> _reportTypeTitles = new Dictionary<ReportType, string>
			{
				{ ReportType.UrcbSt, Resources.ReportBlockSettingsViewModel_ReportTypeTitles_небуферизированный_дискретный },
				{ ReportType.BrcbSt, Resources.ReportBlockSettingsViewModel_ReportTypeTitles_буферизированный_дискретный },
				{ ReportType.UrcbMx, Resources.ReportBlockSettingsViewModel_ReportTypeTitles_небуферизированный_аналоговый },
				{ ReportType.BrcbMx, Resources.ReportBlockSettingsViewModel_ReportTypeTitles_буферизированный_аналоговый },
				{ ReportType.UrcbAux, Resources.ReportBlockSettingsViewModel_ReportTypeTitles_небуферизированный_служебный },
				{ ReportType.BrcbAux, Resources.ReportBlockSettingsViewModel_ReportTypeTitles_буферизированный_служебный },
				{ ReportType.UrcbMixed, Resources.ReportBlockSettingsViewModel_ReportTypeTitles_Небуферизированный_смешаный },
				{ ReportType.BrcbMixed, Resources.ReportBlockSettingsViewModel_ReportTypeTitles_Буферизированный_смешаный }
			};

			/// <summary>
			/// Field titles used by ReportFieldViewModels when the auto IEC 61850 data model is
			/// disabled.
			/// </summary>
			readonly Dictionary<ReportFields, string> _reportFieldTitles = new Dictionary<ReportFields, string>
			{
				{ ReportFields.ENTR_ID, Resources.ReportFieldViewModel_ReportFieldTitles_ENTRYID__Идентификатор_события_},
				{ ReportFields.BF_OVFL, Resources.ReportFieldViewModel_ReportFieldTitles_BFOVFL__Признак_переполнения_буфера_},
				{ ReportFields.DAT_REF, Resources.ReportFieldViewModel_ReportFieldTitles_DATREF__Ссылки_на_данные_},
				{ ReportFields.DS_NAME, Resources.ReportFieldViewModel_ReportFieldTitles_DSNAME__Имя_набора_данных_},
				{ ReportFields.RSN_INC, Resources.ReportFieldViewModel_ReportFieldTitles_RSNINC__Причина_добавления_в_отчет_},
				{ ReportFields.REPT_TM, Resources.ReportFieldViewModel_ReportFieldTitles_REPTTM__Время_отправки_отчета_},
				{ ReportFields.SEQ_NUM, Resources.ReportFieldViewModel_ReportFieldTitles_SEQNUM__Порядковый_номер_отчета_},
				{ ReportFields.CNF_REV, Resources.ReportFieldViewModel_ReportFieldTitles_CNFREV__Версия_конфигурации_данных_},
			};

			/// <summary>
			/// Field titles used instead of the set above when the auto IEC 61850 data model is
			/// enabled.
			/// </summary>
			readonly Dictionary<ReportFields, string> _reportFieldTitlesUserModel = new Dictionary<ReportFields, string>
			{
				{ ReportFields.SEQ_NUM, Resources.ReportBlockSettingsViewModel_sequence_number_field_name },
				{ ReportFields.REPT_TM, Resources.ReportBlockSettingsViewModel_report_time_stamp_fieldname },
				{ ReportFields.RSN_INC, Resources.ReportBlockSettingsViewModel_reason_for_inclusion_field_name },
				{ ReportFields.DS_NAME, Resources.ReportBlockSettingsViewModel_data_set_name_field_name },
				{ ReportFields.DAT_REF, Resources.ReportBlockSettingsViewModel_data_reference_field_name },
				{ ReportFields.BF_OVFL, Resources.ReportBlockSettingsViewModel_buffer_overflow_field_name },
				{ ReportFields.ENTR_ID, Resources.ReportBlockSettingsViewModel_entryID_field_name },
				{ ReportFields.CNF_REV, Resources.ReportBlockSettingsViewModel_conf_revision_field_name },
			};

			/// <summary>
			/// Transfer option titles used by ReportTransferOptionViewModels when the auto data
			/// model is disabled. The set below is used when it is enabled.
			/// </summary>
			readonly Dictionary<ReportTransferOptions, string> _reportTransferOptionTitles = new Dictionary<ReportTransferOptions, string>
			{
				{ ReportTransferOptions.GI, Resources.ReportTransferOptionViewModel_ReportTransferOptionTitles_GI__Отправка_по_запросу_},
				{ ReportTransferOptions.INTEGRT, Resources.ReportTransferOptionViewModel_ReportTransferOptionTitles_INTEGRT__Периодическая_отправка_},
				{ ReportTransferOptions.DAT_UPD, Resources.ReportTransferOptionViewModel_ReportTransferOptionTitles_DATUPD__Отправка_по_обновлениям_данных__},
				{ ReportTransferOptions.QLT_CNG, Resources.ReportTransferOptionViewModel_ReportTransferOptionTitles_QLTCNG__Отправка_по_изменениям_качества_данных_},
				{ ReportTransferOptions.DAT_CNG, Resources.ReportTransferOptionViewModel_ReportTransferOptionTitles_DATCNG__Отправка_по_изменениям_данных_}
			};

			readonly Dictionary<ReportTransferOptions, string> _reportTransferOptionTitlesUserModel = new Dictionary<ReportTransferOptions, string>
			{
				{ ReportTransferOptions.DAT_CNG, Resources.ReportBlockSettingsViewModel_data_change_option_name },
				{ ReportTransferOptions.QLT_CNG, Resources.ReportBlockSettingsViewModel_quality_change_option_name },
				{ ReportTransferOptions.DAT_UPD, Resources.ReportBlockSettingsViewModel_data_update_option_name },
				{ ReportTransferOptions.INTEGRT, Resources.ReportBlockSettingsViewModel_integrity_option_name },
				{ ReportTransferOptions.GI, Resources.ReportBlockSettingsViewModel_general_interrogation_option_name }
			};

			/// <summary>
			/// GetBufferTypes indexes this dictionary for every BufferType value, so each enum
			/// member needs a title here.
			/// </summary>
			readonly Dictionary<BufferType, string> BufferTypeTitles = new Dictionary<BufferType, string>
			{
				{ BufferType.Unbuffered, Resources.ReportBlockSettingsViewModel_Unbuffered },
				{ BufferType.Buffered, Resources.ReportBlockSettingsViewModel_Buffered }
			};

			/// <summary>
			/// Used by the Name setter to make the owner rebuild its block list after a rename.
			/// </summary>
			readonly Iec61850ReportBlockViewModel _ownerViewModel;
			readonly ComboboxPropertyViewModel<ReportBlockSettingsViewModel, IecDataSet> _dataSetPropertyModel;
			readonly ComboboxPropertyViewModel<ReportBlockSettingsViewModel, ReportType> _reportTypePropertyModel;
			CheckboxPropertyViewModel<ReportBlockSettingsViewModel> _usePreConfiguredClients;
			ComboboxPropertyViewModel<ReportBlockSettingsViewModel, BufferType> _bufferTypePropertyModel;
			PropertyViewModel<ReportBlockSettingsViewModel, int> _preConfiguredClientsCount;
			/// <summary>
			/// Inclusive upper bound on the IDReportBlock length: a 129-character identifier is
			/// accepted and 130 characters are rejected.
			/// </summary>
			private const int maxValueLength = 129;

			ReportBlock _reportBlock;
			/// <summary>
			/// Возвращает и устанавливает блок отчётов
			/// </summary>
			public ReportBlock ReportBlock
			{
				get
				{
					return _reportBlock;
				}
				set
				{
					_reportBlock = value;
					// Update re-runs UpdateProperties, so assigning a block refreshes the data set
					// list, the check boxes and the client rows. Assigning null hides the panel.
					Update();

				}
			}

			/// <summary>
			/// Конфигурация блоков отчётов
			/// </summary>
			public ObservableCollection<PreConfiguredExamplesViewModel> PreConfiguredClients { get; private set; }

			/// <summary>
			/// Свойства блоков отчётов
			/// </summary>
			public ObservableCollection<PropertyViewModel> ReportBlockProperties { get; private set; }

			/// <summary>
			/// Возвращает и устанавливает имя блока отчётов
			/// </summary>
			public string Name
			{
				get
				{
					return ReportBlock?.Name;
				}
				set
				{
					// Ignored while no block is selected or while the view model is refreshing, so
					// that bindings re-reading values during an update do not write back.
					if (ReportBlock == null || IsUpdating) return;

					// The value is trimmed first, so a name made only of spaces becomes empty and
					// is rejected by the next check.
					var valName = value.Maybe(item => item.Trim());
					if (String.IsNullOrEmpty(valName))
						throw new ValidationException(Resources.ReportBlockSettingsViewModel_Name_Значение_имени_блока_очтётов_не_должно_быть_пустым);
					if (FromUser)
					{
						if (!Iec61850Helper.GooseNameIsValid(valName, CzgConfig))
							throw new ValidationException(Melrevio.CZGLib.Properties.Resources.DataSetSettingsViewModel_Name_Недопустимые_символы_в_строке);


						// The current block is excluded from the comparison, so confirming a
						// block's own unchanged name does not count as a duplicate.
						if (CzgConfig.Iec61850Settings.ReportBlocks.Any(block => block.Name == valName && block != ReportBlock))
							throw new ValidationException(Resources.ReportBlockWithSameName);
						ExecuteCommand(Resources.ReportBlockSettingsViewModel_Name_Изменение_имени_блока_отчётов)
						.WithArguments(new { ReportBlock, name = valName })
						.Action(args =>
						{
							args.ReportBlock.Name = args.name;
						});
						// Makes the owner rebuild ReportBlockList, whose item titles are copied
						// from the block names.
						_ownerViewModel.NotifyCurrentReportBlockNameChanged();
					}

					NotifyPropertyChanged("Name");
				}
			}

			/// <summary>
			/// проверка дискретная ли выборка
			/// </summary>
			/// <param name="_type"></param>
			/// <returns></returns>
			public static bool IsDiscrete(ReportType _type)
			{
				// Only the two status types count as discrete. Buffering does not matter, and
				// analog, service and mixed types all return false.
				if (_type == ReportType.UrcbSt || _type == ReportType.BrcbSt)
					return true;

				return false;
			}

			/// <summary>
			/// Возвращает и устанавливает тип блока отчётов
			/// </summary>
			public ReportType ReportType
			{
				get
				{
					// With no block selected the getter reports UrcbSt instead of failing.
					return _reportBlock?.ReportType ?? ReportType.UrcbSt;
				}
				set
				{
					if (ReportBlock == null || IsUpdating) return;

					// Captured before the block is modified; it decides below whether the data set
					// has to be picked again.
					var sendResultCommand = (_reportBlock.ReportType != value);

					if (FromUser)
					{
						// bufferedReportCount sums the copies of blocks for which IsBuffered is
						// false, and unbufferedReportCount sums those for which it is true.
						var bufferedReportCount =
								CzgConfig.Iec61850Settings.ReportBlocks.Where(x => !CzgConfig.Iec61850Settings.ReportBlocks.IsBuffered(x.ReportType)).Sum(x => x.CountOfCopyReportBlock);
						var unbufferedReportCount =
							CzgConfig.Iec61850Settings.ReportBlocks.Where(x => CzgConfig.Iec61850Settings.ReportBlocks.IsBuffered(x.ReportType)).Sum(x => x.CountOfCopyReportBlock);
						var maxReportCount = CzgConfig.Iec61850Settings.ReportBlocks.MaxReportCount(CzgConfig);

						// && binds tighter than ||, so a change is refused when (first sum ≥ half
						// and the new type is not buffered) or (second sum ≥ half and the new type
						// is buffered). Example: with MaxReportCount 10 the half is 5, so a first
						// sum of 5 blocks any switch to an unbuffered type.
						if ((ReportBlock.ReportType != value) && //если изменили тип отчета
							((bufferedReportCount >= (maxReportCount / 2)) && //если до этого было буферизованных отчетов не меньше половины то ограничиваем кол-во небуферизованных
								!CzgConfig.Iec61850Settings.ReportBlocks.IsBuffered(value) || //если выставили не буферизованный тип
								unbufferedReportCount >= (maxReportCount / 2) && //если до этого было небуферизованных не меньше половины то ограничиваем кол-во буферизованных
								CzgConfig.Iec61850Settings.ReportBlocks.IsBuffered(value)))    // если выставили буферизованный
						{
							// A refused change returns before any notification is raised.
							return;
						}

						ExecuteCommand(Resources.ReportBlockSettingsViewModel_ReportType_Изменение_типа_отчёта)
							.WithArguments(new { ReportBlock, value })
							.Action(args =>
						{
							args.ReportBlock.ReportType = args.value;
						});
					}

					// After a type change the old data set may no longer match the data set type,
					// so the list is rebuilt and a new data set is chosen.
					if (DataSet == null || sendResultCommand)
					{
						// Names of data sets already used by outgoing GOOSE packets. The DataSet
						// setter rejects these, so they are skipped when choosing.
						var dataSetsettings = CzgConfig.Iec61850Settings.OutGooseSettings.PacketSettingsList.Select(x => x.DataSetName).Distinct().ToList();
						_dataSetPropertyModel.ItemsSource = GetDataSets();
						// Picks the first real data set not used by GOOSE. The null "none" item is
						// skipped, and if nothing fits, null is assigned.
						DataSet =
							_dataSetPropertyModel.ItemsSource.Select(x => x.Value).FirstOrDefault(x => x != null && x.Name.NotIn(dataSetsettings));
					}

					NotifyPropertyChanged("DataSet");
					NotifyPropertyChanged("ReportType");
				}
			}

			/// <summary>
			/// Возвращает и устанавливает тип блока отчётов (Buffered/Unbuffered), определяет применяемый список ReportType, берет первый доступный из него
			/// </summary>
			public BufferType BufferType
			{
				// Derived from the current ReportType rather than stored, so it always agrees with
				// the type combo.
				get => CzgConfig.Iec61850Settings.ReportBlocks.IsBuffered(ReportType) ? BufferType.Buffered : BufferType.Unbuffered;
				set
				{
					// Unlike the ReportType setter, an unchanged value returns here, before the
					// limit check.
					if (ReportBlock == null || IsUpdating || BufferType == value)
						return;

					var sendResultCommand = (BufferType != value);

					if (FromUser)
					{
						// As in the ReportType setter, the first sum covers blocks for which
						// IsBuffered is false and the second covers those for which it is true.
						var bufferedReportCount =
								CzgConfig.Iec61850Settings.ReportBlocks.Where(x => !CzgConfig.Iec61850Settings.ReportBlocks.IsBuffered(x.ReportType)).Sum(x => x.CountOfCopyReportBlock);
						var unbufferedReportCount =
							CzgConfig.Iec61850Settings.ReportBlocks.Where(x => CzgConfig.Iec61850Settings.ReportBlocks.IsBuffered(x.ReportType)).Sum(x => x.CountOfCopyReportBlock);
						var maxReportCount = CzgConfig.Iec61850Settings.ReportBlocks.MaxReportCount(CzgConfig);

						// The empty branch means the change is allowed. It passes when (first sum
						// < half and Unbuffered is requested) or (second sum < half and Buffered
						// is requested). Example: MaxReportCount 9 gives a half of 4, so a second
						// sum of 4 refuses Buffered.
						if (((bufferedReportCount < (maxReportCount / 2)) && value == BufferType.Unbuffered) || //если до этого было небуферизованных отчетов не меньше половины то ограничиваем кол-во буферизованных
						(unbufferedReportCount < (maxReportCount / 2)) && value == BufferType.Buffered)  // если выставили буферизованный
						{

						}
						else
						{
							return;
						}

						ExecuteCommand(Resources.ReportBlockSettingsViewModel_ReportType_Изменение_типа_отчёта)
							.WithArguments(new { ReportBlock, value })
							.Action(args =>
						{
							// Keeps the block's data set category and only swaps the buffering,
							// for example UrcbMx becomes BrcbMx.
							args.ReportBlock.ReportType = GetReportTypeByBufferType(args.ReportBlock.ReportType, value);
						});
					}

					// The guard above already returned on an unchanged value, so every change that
					// reaches this point picks the data set again.
					if (DataSet == null || sendResultCommand)
					{
						var dataSetsettings = CzgConfig.Iec61850Settings.OutGooseSettings.PacketSettingsList.Select(x => x.DataSetName).Distinct().ToList();
						_dataSetPropertyModel.ItemsSource = GetDataSets();
						DataSet =
							_dataSetPropertyModel.ItemsSource.Select(x => x.Value).FirstOrDefault(x => x != null && x.Name.NotIn(dataSetsettings));
					}

					NotifyPropertyChanged("DataSet");
					NotifyPropertyChanged("ReportType");

				}
			}

			/// <summary>
			/// Maps the data set type of the given report type to the matching buffered or
			/// unbuffered report type.
			/// </summary>
			private ReportType GetReportTypeByBufferType(ReportType reportType, BufferType value)
			{
				switch (ReportBlock.GetDataSetType(reportType))
				{
					case IecDataSetType.Discrete: return value == BufferType.Buffered ? ReportType.BrcbSt : ReportType.UrcbSt;
					case IecDataSetType.Analog: return value == BufferType.Buffered ? ReportType.BrcbMx : ReportType.UrcbMx;
					case IecDataSetType.Aux: return value == BufferType.Buffered ? ReportType.BrcbAux : ReportType.UrcbAux;
					case IecDataSetType.Mixed: return value == BufferType.Buffered ? ReportType.BrcbMixed : ReportType.UrcbMixed;
					default:
						// Reached only for a data set type outside the four cases handled above.
						throw new ArgumentOutOfRangeException();
				}
			}

			/// <summary>
			/// Возвращает и устанавливает набор данных
			/// </summary>
			public IecDataSet DataSet
			{
				get
				{
					return ReportBlock?.DataSet;
				}
				set
				{
					// Ignored while refreshing, or when the configuration has no IEC 61850
					// settings.
					if (CzgConfig.Iec61850Settings == null || IsUpdating) return;

					// Null (the "none" item) is always accepted. A data set already referenced by
					// any outgoing GOOSE packet is refused with a validation error.
					if (value != null && CzgConfig.Iec61850Settings.OutGooseSettings.PacketSettingsList.
						Where(x => x.DataSetName == value.Name).ToList().Any())
						throw new ValidationException(Resources.ReportBlockSettingsViewModel_ValidDataSet);

					if (FromUser)
					{
						ExecuteCommand(Resources.ReportBlockSettingsViewModel_DataSet_Изменение_набора_данных_GOOSE).
							WithArguments(new { ReportBlock }).
							Action(args =>
								   {
									   // Both the object and its name are set, keeping DataSetName
									   // in step. The value is captured by the lambda rather than
									   // passed in the arguments.
									   args.ReportBlock.DataSet = value;
									   args.ReportBlock.DataSetName = value?.Name;
								   });
					}
					NotifyPropertyChanged("DataSet");
				}
			}

			/// <summary>
			/// Видисность панели настроек
			/// </summary>
			public Visibility Visibility { get; set; }

			/// <summary>
			/// Поля отчёта
			/// </summary>
			public ObservableCollection<ReportFieldViewModel> ReportFieldsItems { get; private set; }

			/// <summary>
			/// Возвращает наименование списка полей.
			/// </summary>
			public string ReportFieldsTitle => CzgConfig?.IsAuto61850DataModelEnabled() == true ? Resources.Optional_fields : Resources.Fields;

			/// <summary>
			/// Опции отчёта
			/// </summary>
			public ObservableCollection<ReportTransferOptionViewModel> ReportTransferOptionsItems { get; private set; }

			/// <summary>
			/// Возвращает наименование списка модели передачи.
			/// </summary>
			public string ReportTransferOptionsTitle => CzgConfig?.IsAuto61850DataModelEnabled() == true ? Resources.Survey_modes : Resources.Modes;

			/// <summary>
			/// Возвращает и устанавливает период отправки отчётов в мс
			/// </summary>
			public int ReportTransferPeriodInMs
			{
				get
				{
					// The cast truncates, so a period of 1500.7 ms is shown as 1500.
					return (int)(_reportBlock?.TransferPeriod.TotalMilliseconds ?? 0);
				}
				set
				{
					if (_reportBlock == null) return;
					// Zero is allowed, and only negative values are rejected.
					if (value < 0)
						throw new ValidationException(Resources.ReportBlockSettingsViewModel_ReportTransferPeriodInMs_Значение_должно_быть_неотрицательным_);

					if (FromUser)
					{
						ExecuteCommand(Resources.ReportBlockSettingsViewModel_ReportTransferPeriodInMs_Изменение_периода_отправки_отчётов_GOOSE)
							.WithArguments(new { _reportBlock, value })
							.Action(args =>
							{
								args._reportBlock.TransferPeriod = TimeSpan.FromMilliseconds(args.value);
							});
					}
					NotifyPropertyChanged("ReportTransferPeriodInMs");
				}
			}
			/// <summary>
			/// Возвращает и устанавливает время буферизации данных в мс
			/// </summary>
			public int ReportDataBufferingTimeInMs
			{
				get
				{
					// Truncated to whole milliseconds in the same way as the transfer period.
					return (int)(_reportBlock?.DataBufferingTime.TotalMilliseconds ?? 0);
				}
				set
				{
					if (_reportBlock == null) return;
					if (value < 0)
						throw new ValidationException(Resources.ReportBlockSettingsViewModel_ReportTransferPeriodInMs_Значение_должно_быть_неотрицательным_);

					if (FromUser)
					{
						ExecuteCommand(Resources.ReportBlockSettingsViewModel_ReportDataBufferingTimeInMs_Изменение_времени_буферизации_данных_отчёта_GOOSE)
							.WithArguments(new { _reportBlock, value })
							.Action(args =>
							{
								args._reportBlock.DataBufferingTime = TimeSpan.FromMilliseconds(args.value);
							});
					}
					NotifyPropertyChanged("ReportDataBufferingTimeInMs");
				}
			}

			/// <summary>
			/// Количество экземпляров, нсодимое для отправки сообщения IEC61850
			/// </summary>
			public int CountOfCopyReportBlock
			{
				get
				{
					return _reportBlock?.CountOfCopyReportBlock ?? 0;
				}
				set
				{
					// An unchanged count or a refresh in progress is ignored before any sums are
					// taken.
					if (IsUpdating || value == _reportBlock.CountOfCopyReportBlock) return;

					var temp = _reportBlock.CountOfCopyReportBlock;
					// The proposed count is written into the block only long enough for both sums
					// below to include it. The old count is restored before any command runs, so
					// the real change still goes through ExecuteCommand.
					_reportBlock.CountOfCopyReportBlock = value;           //пробуем записать новое значение во временную переменную, что бы не выстреливал
																		   //событие изменения значения свойства, для того что бы потом взять кол-вой 
																		   //буфер/небугер отчетов без учета устанавливаемого значения

					var bufferedReportCount = CzgConfig.Iec61850Settings.ReportBlocks.Where(x => !CzgConfig.Iec61850Settings.ReportBlocks.IsBuffered(x.ReportType)).Sum(x => x.CountOfCopyReportBlock);
					var unbufferedReportCount = CzgConfig.Iec61850Settings.ReportBlocks.Where(x => CzgConfig.Iec61850Settings.ReportBlocks.IsBuffered(x.ReportType)).Sum(x => x.CountOfCopyReportBlock);

					_reportBlock.CountOfCopyReportBlock = temp; // записываем временную переменную

					// Taken after the original count is restored, so the limit comes from the
					// unmodified configuration.
					var maxReportCount = CzgConfig.Iec61850Settings.ReportBlocks.MaxReportCount(CzgConfig);
					// Whether the block's current type is buffered selects which of the two sums
					// limits the new count.
					var currentTypeIsBuffered = CzgConfig.Iec61850Settings.ReportBlocks.IsBuffered(ReportType);

					// Refused when the count is below 1, or when the current type is not buffered
					// and the first sum exceeds half, or when the current type is buffered and the
					// second sum exceeds half. Example: MaxReportCount 8 gives a half of 4, so an
					// unbuffered block whose new count makes the first sum 5 is refused.
					if (
						  !(
							(bufferedReportCount <= (maxReportCount / 2) || currentTypeIsBuffered)    // если до этого было буферизованных отчетов не больше половины или выставленный тип отчета буферизованный
							&&
							!((unbufferedReportCount > (maxReportCount / 2)) && currentTypeIsBuffered) // ограничиваем кол-во небуферизованных
						  )
						  || value < 1)
					{
						// On refusal both values are notified again so that bound controls re-read
						// the stored count and drop the rejected entry.
						NotifyPropertyChanged("CountOfCopyReportBlock");
						NotifyPropertyChanged("CountOfPreConfiguredClients");
						return;
					}

					// With the auto data model enabled, the instance count may not fall below the
					// number of pre-configured clients.
					if (CzgConfig.IsAuto61850DataModelEnabled() && value < CountOfPreConfiguredClients)
						throw new ValidationException(Resources.ReportBlockSettingsViewModel_Number_of_report_block_instances_error);

					if (FromUser)
					{
						ExecuteCommand(Resources.ReportBlockSettingsViewModel_CountOfCopyReportBlock_Изменение_количества_экземпляров_блоков_отчетов)
							.WithArguments(new { _reportBlock, value })
							.Action(args =>
							{
								args._reportBlock.CountOfCopyReportBlock = args.value;
							});
					}
					NotifyPropertyChanged("CountOfCopyReportBlock");
					NotifyPropertyChanged("CountOfPreConfiguredClients");
				}
			}

			public bool UsePreConfiguredClients
			{
				get
				{
					return _reportBlock?.UsePreConfiguredClients ?? false;
				}
				set
				{
					// This setter has no FromUser or IsUpdating check, so any change of value is
					// recorded through ExecuteCommand.
					if (value == _reportBlock.UsePreConfiguredClients)
						return;

					ExecuteCommand(Resources.ReportBlockSettingsViewModel_Changing_the_flag_for_using_preconfigured_clients_command)
							.WithArguments(new { _reportBlock, value })
							.Action(args =>
								args._reportBlock.UsePreConfiguredClients = args.value);

					// The client count row is visible only while the flag is set.
					_preConfiguredClientsCount.Visible = UsePreConfiguredClients;
					NotifyPropertyChanged("UsePreConfiguredClients");
					NotifyPropertyChanged("CountOfPreConfiguredClients");
					return;
				}
			}

			/// <summary>
			/// Возвращает и устанавливает количество предварительно сконфигурированных клиентов
			/// </summary>
			public int CountOfPreConfiguredClients
			{
				get
				{
					// The count is read from the block's client list. It is 0 with no block
					// selected.
					return _reportBlock?.PreConfiguredClients.Count ?? 0;
				}
				set
				{
					if (value == CountOfPreConfiguredClients)
						return;
					if (value < 0)
						throw new ValidationException(Resources.ReportBlockSettingsViewModel_ReportTransferPeriodInMs_Значение_должно_быть_неотрицательным_);

					// The mirror of the check in CountOfCopyReportBlock: with the auto data model
					// enabled, there may be no more clients than block instances.
					if (CzgConfig.IsAuto61850DataModelEnabled() && value > _reportBlock.CountOfCopyReportBlock)
						throw new ValidationException(Resources.ReportBlockSettingsViewModel_Number_of_report_block_instances_error);

					// The client list is resized directly on the block rather than through
					// ExecuteCommand.
					SyncPreconfiguredCount(value);

					NotifyPropertyChanged("CountOfPreConfiguredClients");
					NotifyPropertyChanged("CountOfCopyReportBlock");
				}
			}

			/// <summary>
			/// Синхронизация ремера списка преверительно созданынх клиентов
			/// </summary>
			private void SyncPreconfiguredCount(int count)
			{
				if (_reportBlock == null)
					return;

				// Grows or shrinks the list one item at a time until it matches. For example, from
				// 2 to 4 appends two new clients, and from 2 to 1 removes the last one.
				while (_reportBlock?.PreConfiguredClients.Count < count) // если в блоке меньше, то добавляем
					_reportBlock?.PreConfiguredClients.AddClient(new CzgPreConfiguredClient());

				while (_reportBlock?.PreConfiguredClients.Count > count) // если занчение с таблицы меньше, то удаляем 
					_reportBlock?.PreConfiguredClients.RemovaLast();

				// Brings the row view models in line with the resized list.
				UpdatePreConfiguredClients();
			}

			/// <summary>
			/// Проверка строки на корректность значения идентификатора блока отчётов
			/// </summary>
			private bool ValidIDReportBlockValue(string str)
			{
				// Only ASCII letters, digits and underscore pass. An empty string also passes,
				// because All over no characters is true.
				return str.All(ch => ((ch >= 'a') && (ch <= 'z')) || ((ch >= 'A') && (ch <= 'Z')) || ((ch >= '0') && (ch <= '9')) || (ch == '_'));
			}

			/// <summary>
			/// Возвращает и устанавливает версию конфигурации
			/// </summary>
			public int ReportConfigurationVersion
			{
				get
				{
					return _reportBlock?.ReportConfigurationVersion ?? 0;
				}
				set
				{
					if (_reportBlock == null) return;
					// Versions start at 1, so both 0 and negative values are rejected.
					if (value < 1)
						throw new ValidationException(Resources.ReportBlockSettingsViewModel_ReportConfigurationVersion_Значение_должно_быть_не_меньше_1);

					if (FromUser)
					{
						ExecuteCommand(Resources.ReportBlockSettingsViewModel_ReportConfigurationVersion_Изменение_версии_конфигурации_отчёта_GOOSE)
							.WithArguments(new { _reportBlock, value })
							.Action(args =>
							{
								args._reportBlock.ReportConfigurationVersion = args.value;
							});
					}
					NotifyPropertyChanged("ReportConfigurationVersion");
				}
			}

			/// <summary>
			/// Возвращает и устанавливает идентификатор блока отчётов
			/// </summary>
			public string IDReportBlock
			{
				get
				{
					return _reportBlock?.ReportBlockId;
				}
				set
				{
					if (value == _reportBlock.ReportBlockId)
						return;

					if (!ValidIDReportBlockValue(value))
						throw new ValidationException(Resources.ReportBlockSettingsViewModel_ValidIDReportBlockValue);
					// Checked after the character test, so the length message appears only for
					// identifiers that contain only allowed characters.
					if (value.Length > maxValueLength)
						throw new ValidationException(string.Format(Resources.ReportBlockSettingsViewModel_IDReportBlockMaxLengthChar, maxValueLength));

					if (FromUser)
					{
						ExecuteCommand(Resources.ReportBlockSettingsViewModel_IDReportBlockChanging)
							.WithArguments(new { _reportBlock, value })
							.Action(args =>
							{
								args._reportBlock.ReportBlockId = args.value;
							});
					}
					NotifyPropertyChanged("IDReportBlock");
				}
			}
			#region ReportBlockProps

			/// <summary>
			/// Возвращает типы для модели отражения списка выбора
			/// </summary>
			/// <returns></returns>
			List<ComboboxItemModel<ReportType>> GetReportTypes()
			{
				return Enum.GetValues(typeof(ReportType))
					.Cast<ReportType>()
					.Where(item => CzgConfig.CzgVersion >= "4.5.0.2" || ((item != ReportType.UrcbMixed) && (item != ReportType.BrcbMixed)))
					.Select(item => new ComboboxItemModel<ReportType>() { Title = _reportTypeTitles[item], Value = item })
					.ToList();
			}

			/// <summary>
			/// Возвращает типы для модели отражения списка выбора
			/// </summary>
			/// <returns></returns>
			List<ComboboxItemModel<BufferType>> GetBufferTypes()
			{
				return Enum.GetValues(typeof(BufferType))
					.Cast<BufferType>()
					.Select(item => new ComboboxItemModel<BufferType>() { Title = BufferTypeTitles[item], Value = item })
					.ToList();
			}

			/// <summary>
			/// Возвращает набор данных для модели отражения списка выбора
			/// </summary>
			/// <returns></returns>
			public List<ComboboxItemModel<IecDataSet>> GetDataSets()
			{
				// The list always starts with a "none" entry whose value is null, letting the user
				// clear the data set.
				var datasets = new List<ComboboxItemModel<IecDataSet>>()
				{
					new ComboboxItemModel<IecDataSet>{ Value = null,Title = "none"}
				};
				// While refreshing, or with no IEC 61850 settings, only the "none" entry is
				// returned.
				if (CzgConfig.Iec61850Settings == null || IsUpdating) return datasets;
				if (!CzgConfig.IsAuto61850DataModelEnabled())
				{
					// Without the auto data model, only data sets whose type matches what
					// GetDataSetType gives for the current ReportType are offered, titled by name.
					var oldDataSets = CzgConfig.Iec61850Settings.DataSets
						.Where(x => x.DataSetType == ReportBlock.GetDataSetType(ReportType))
						.Select(item => new ComboboxItemModel<IecDataSet> { Value = item, Title = item.Name })
						.ToList();
					datasets.AddRange(oldDataSets);
				}
				else
				{
					// With the auto data model, every data set is offered, titled by its IEC 61850
					// path instead of its name.
					var newDataSets = CzgConfig.Iec61850Settings.DataSets
						.Select(item => new ComboboxItemModel<IecDataSet> { Value = item, Title = item.Iec61850Path })
						.ToList();
					datasets.AddRange(newDataSets);
				}

				return datasets;
			}
			#endregion

			/// <summary>
			/// Сосздаёт объект класса <see cref="ReportBlockSettingsViewModel"/>
			/// </summary>
			/// <param name="ownerViewModel">Модель представления, ответственная за параметры блоков отчётов</param>
			public ReportBlockSettingsViewModel(Iec61850ReportBlockViewModel ownerViewModel)
			{
				// The combo models start with empty item sources; Initialize and UpdateProperties
				// fill them later.
				_ownerViewModel = ownerViewModel;
				_dataSetPropertyModel = ComboboxPropertyViewModel.From(
						this, x => x.DataSet,
						Resources.ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Набор_данных, Enumerable.Empty<ComboboxItemModel<IecDataSet>>());
				_reportTypePropertyModel = ComboboxPropertyViewModel.From(
						this, x => x.ReportType,
						Resources.ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Тип, Enumerable.Empty<ComboboxItemModel<ReportType>>());
				_bufferTypePropertyModel = ComboboxPropertyViewModel.From(
						this, x => x.BufferType,
						Resources.ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Тип, Enumerable.Empty<ComboboxItemModel<BufferType>>());

			}

            /// <summary>
            /// Вызывается при инициализации
            /// </summary>
            protected override void Initialize()
            {
                base.Initialize();

                // Without a configuration, no rows are built and the collections stay unassigned.
                if (CzgConfig == null) return;

                _reportTypePropertyModel.ItemsSource = GetReportTypes();
                _dataSetPropertyModel.ItemsSource = GetDataSets();

                // Rows appear in the order they are added here: name, report type, then the
                // version-dependent rows below.
                ReportBlockProperties = new ObservableCollection<PropertyViewModel>
                {
                    PropertyViewModel.From(this, x => x.Name, Resources.ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Наименование),
                    _reportTypePropertyModel
                };

                PreConfiguredClients = new ObservableCollection<PreConfiguredExamplesViewModel>();

                // The buffer type combo is added only when the configuration supports the auto
                // data model; UpdateProperties decides later whether it is visible.
                if (CzgConfig.IsAuto61850DatamodelSupported())
                {
                    _bufferTypePropertyModel.ItemsSource = GetBufferTypes();

                    ReportBlockProperties.Add(_bufferTypePropertyModel);
                }

                ReportBlockProperties.AddItems(_dataSetPropertyModel,
                    PropertyViewModel.From(this, x => x.ReportTransferPeriodInMs, Resources.ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Период_отправки_отчетов__мс),
                    PropertyViewModel.From(this, x => x.ReportDataBufferingTimeInMs, Resources.ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Время_буферизации_данных__мс),
                        PropertyViewModel.From(this, x => x.ReportConfigurationVersion, Resources.ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Версия_конфигурации_блока_отчетов));

                if (CzgConfig.CzgVersion >= "4.5.0.2")
                {
                    ReportBlockProperties.Add(PropertyViewModel.From(this, x => x.CountOfCopyReportBlock, Resources.ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Кол_во_экземпляров_блока_отчетов));

                    if (CzgConfig.CzgVersion >= "4.5.0.6")
                    {
                        ReportBlockProperties.Add(PropertyViewModel.From(this, x => x.IDReportBlock, Resources.ReportBlockSettingsViewModel_IDReportBlock));
                    }

                    if (CzgConfig.IsAuto61850DatamodelSupported())
                    {
                        ReportBlockProperties.Add(_usePreConfiguredClients = CheckboxPropertyViewModel.From(this, x => x.UsePreConfiguredClients, Resources.ReportBlockSettingsViewModel_Flag_for_using_preconfigured_clients));
                        ReportBlockProperties.Add(_preConfiguredClientsCount = PropertyViewModel.From(this, x => x.CountOfPreConfiguredClients, Resources.ReportBlockSettingsViewModel_Number_of_pre_configured_instances_of_the_report_block));
                    }
                }
                // Built once here for the current mode and rebuilt on every UpdateProperties call.
                ReportFieldsItems = ReportFieldViewModels();
                ReportTransferOptionsItems = ReportTransferOptionViewModels();
            }

            /// <summary>
            /// Обновляет свойства
            /// </summary>
            protected override void UpdateProperties()
            {
                if (CzgConfig == null) return;

                base.UpdateProperties();

                // With no block selected the panel is hidden, and the refresh stops before
                // touching block fields.
                if (_reportBlock == null)
                {
                    Visibility = Visibility.Hidden;
                    return;
                }

                _dataSetPropertyModel.ItemsSource = GetDataSets();

                ReportFieldsItems = ReportFieldViewModels();
                foreach (var rfvm in ReportFieldsItems)
                {
                    // A box is checked when all bits of its field are set, for example Fields =
                    // SEQ_NUM | REPT_TM checks SEQ_NUM. Setting Checked calls
                    // NotifyReportFieldStateChanged, which records a command only when FromUser is
                    // true.
                    rfvm.Checked = ((_reportBlock.Fields & rfvm.Field) == rfvm.Field);
                }
                NotifyPropertyChanged("ReportFieldsItems");

                ReportTransferOptionsItems = ReportTransferOptionViewModels();
                foreach (var rtovm in ReportTransferOptionsItems)
                {
                    rtovm.Checked = ((_reportBlock.TransferOptions & rtovm.Option) == rtovm.Option);
                }

                if (CzgConfig.IsAuto61850DatamodelSupported())
                {
                    // The buffer type combo and the client flag are visible only with the auto
                    // data model enabled, and the report type combo only when it is disabled, so
                    // exactly one type selector shows.
                    _usePreConfiguredClients.Visible = _bufferTypePropertyModel.Visible = CzgConfig.IsAuto61850DataModelEnabled();
                    _reportTypePropertyModel.Visible = !_bufferTypePropertyModel.Visible;

                    _preConfiguredClientsCount.Visible = UsePreConfiguredClients;
                }

                Visibility = Visibility.Visible;
                // Run last, so the client rows match the block that was just assigned.
                UpdatePreConfiguredClients();
            }

            private ObservableCollection<ReportFieldViewModel> ReportFieldViewModels()
            {
                // Picks the field title set by data model mode, which gives the two modes
                // different labels for the same flags.
                return CzgConfig.IsAuto61850DataModelEnabled() ?
                    new ObservableCollection<ReportFieldViewModel>(
                    _reportFieldTitlesUserModel.Select(item => new ReportFieldViewModel(this, item.Key, item.Value)).ToList()) :
                    new ObservableCollection<ReportFieldViewModel>(
                    _reportFieldTitles.Select(item => new ReportFieldViewModel(this, item.Key, item.Value)).ToList());
            }

            private ObservableCollection<ReportTransferOptionViewModel> ReportTransferOptionViewModels()
            {
                return CzgConfig.IsAuto61850DataModelEnabled() ?
                    new ObservableCollection<ReportTransferOptionViewModel>(
                            _reportTransferOptionTitlesUserModel.Select(item => new ReportTransferOptionViewModel(this, item.Key, item.Value))) :
                    new ObservableCollection<ReportTransferOptionViewModel>(
                            _reportTransferOptionTitles.Select(item => new ReportTransferOptionViewModel(this, item.Key, item.Value)));
            }

            /// <summary>
            /// Обновляет список преднастроенных соединений
            /// </summary>
            protected void UpdatePreConfiguredClients()
            {
                if (_reportBlock == null) return;

                // First trims or pads the row collection to the block's client count. For example,
                // 3 clients and 5 rows removes the last two rows.
                while (_reportBlock.PreConfiguredClients.Count < PreConfiguredClients.Count)
                    PreConfiguredClients.RemoveAt(PreConfiguredClients.Count - 1);

                while (_reportBlock.PreConfiguredClients.Count > PreConfiguredClients.Count)
                    PreConfiguredClients.Add(new PreConfiguredExamplesViewModel(this));

                // Then rebinds each row by index to the block's client at the same position, so
                // rows kept from an earlier block show the new block's clients.
                for (var i = 0; i < _reportBlock?.PreConfiguredClients.Count; i++)
                {
                    PreConfiguredClients[i].Client = _reportBlock.PreConfiguredClients[i];
                }
            }

            /// <summary>
            /// Вызывается при изменении состояния флага поля отчёта
            /// </summary>
            internal void NotifyReportFieldStateChanged(ReportFieldViewModel reportFieldViewModel)
            {
                if (_reportBlock == null) return;
                // Toggles made during a refresh only change the check box; the block's flags
                // change only when FromUser is true.
                if (FromUser)
                {
                    ExecuteCommand(Resources.ReportBlockSettingsViewModel_NotifyReportFieldStateChanged_Изменение_состояния_поля_отчёта_GOOSE)
                        .WithArguments(new { _reportBlock, field = reportFieldViewModel.Field, fieldChecked = reportFieldViewModel.Checked })
                        .Action(args =>
                        {
                            // Sets or clears only this field's bits, for example clearing DAT_REF
                            // from SEQ_NUM | DAT_REF leaves SEQ_NUM.
                            if (args.fieldChecked)
                                args._reportBlock.Fields |= args.field;
                            else
                                args._reportBlock.Fields &= ~args.field;
                        });
                }
            }

            /// <summary>
            /// Вызывается при изменении состояния флага опций отправки отчётов
            /// </summary>
            internal void NotitifyReportOptionStateChanged(ReportTransferOptionViewModel reportTransferOptionViewModel)
            {
                if (_reportBlock == null) return;
                if (FromUser)
                {
                    ExecuteCommand(Resources.ReportBlockSettingsViewModel_NotitifyReportOptionStateChanged_Изменение_состояния_режима_передачи_отчёта_GOOSE)
                        .WithArguments(new { _reportBlock, option = reportTransferOptionViewModel.Option, optionChecked = reportTransferOptionViewModel.Checked })
                        .Action(args =>
                        {
                            // Same bit update as for report fields, applied to TransferOptions.
                            if (args.optionChecked)
                                args._reportBlock.TransferOptions |= args.option;
                            else
                                args._reportBlock.TransferOptions &= ~args.option;
                        });
                }
            }
		}
	}
}
