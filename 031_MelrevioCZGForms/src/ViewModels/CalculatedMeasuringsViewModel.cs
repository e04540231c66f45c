using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Melrevio.Common;
using Melrevio.Common.Dialogs;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CzgServices.Utils;
using NLog;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Melrevio.CZGForms.ViewModels
{
	/// <summary>
	/// Модель представления параметров вычисляемых величин.
	/// </summary>
	public class CalculatedMeasuringsViewModel : ViewModelBase
	{
		private readonly NLog.Logger Log = NLog.LogManager.GetLogger("Melrevio.CZGGenerator");
		/// <summary>Представление (view).</summary>
		private readonly ICalculatedMeasuringsView _view;

		/// <summary>
		/// Выбранные объекты.
		/// </summary>
		private readonly List<CalculatedMeasuring> m_SelectedCalculatedMeasurings = new List<CalculatedMeasuring>();

		public IList<CalculatedMeasuring> SelectedCalculatedMeasurings
		{
			// A copy is returned, so callers cannot change the selection through the returned
			// list.
			get { return m_SelectedCalculatedMeasurings.ToArray(); }
			set
			{
				m_SelectedCalculatedMeasurings.Clear();
				// A null value clears the selection.
				if (value != null) m_SelectedCalculatedMeasurings.AddRange(value);
			}
		}

		/// <summary>Команды вычисляемых выриаций.</summary>
		private readonly CalculatedMeasuringsCommands _calculatedMeasuringsCommands;

		/// <summary>
		/// Вычисляемые величины конфигурации.
		/// </summary>
		private readonly List<CalculatedMeasuringItem> _calculatedMeasuringItems;

		/// <summary>
		/// Вычисляемые величины конфигурации.
		/// </summary>
		public ReadOnlyCollection<CalculatedMeasuringItem> CalculatedMeasuringItems { get; private set; }

		#region Команды
		/// <summary>Команда добавления вычисляемых величин.</summary>
		private IViewModelCommand m_AddCalculatedMeasuringCommand;
		/// <summary>Команда удаления вычисляемых величин.</summary>
		private IViewModelCommand m_RemoveSelectedCalculatedMeasuringsCommand;

		/// <summary>Команды перемещения выбранных объектов.</summary>
		private IViewModelCommand m_MoveSelectedMeasuringsUp;
		private IViewModelCommand m_MoveSelectedMeasuringsDown;
		#endregion

		/// <summary>
		/// Generator's version is at least "4.5.0.9", except "5.0.0.0" and "5.0.0.1"
		/// </summary>
		public bool isConfig4509_5002
		{
			get
			{
				// Version strings are compared with the relational operators of the CzgVersion
				// type.
				return CzgConfig.CzgVersion >= "4.5.0.9" && CzgConfig.CzgVersion != "5.0.0.0" && CzgConfig.CzgVersion != "5.0.0.1" ;
			}
		}

		public CalculatedMeasuringsViewModel(ICalculatedMeasuringsView view)
		{
			_view = view;
			_calculatedMeasuringItems = new List<CalculatedMeasuringItem>();
			CalculatedMeasuringItems = _calculatedMeasuringItems.AsReadOnly();
			RegisterCommandSuite(_calculatedMeasuringsCommands = new CalculatedMeasuringsCommands());
		}

		/// <summary>
		/// The list events are subscribed here and unsubscribed in UnwireCzgEvents. Both must cover
		/// the same four events so that handlers do not stay attached to an old configuration.
		/// </summary>
		protected override void WireCzgEvents(CzgConfig2 czgConfig)
		{
			base.WireCzgEvents(czgConfig);

			czgConfig.CalculatedMeasuringList.CalculatedMeasuringAdded += CalculatedMeasuringList_CalculatedMeasuringAdded;
			czgConfig.CalculatedMeasuringList.CalculatedMeasuringRemoved += CalculatedMeasuringList_CalculatedMeasuringRemoved;
			czgConfig.CalculatedMeasuringList.ElementCzgParamenterChanged += CalculatedMeasuringList_ElementCzgParamenterChanged;
			czgConfig.CalculatedMeasuringList.CalculatedMeasuringMoved += CalculatedMeasuringList_CalculatedMeasuringMoved;
		}

		protected override void UnwireCzgEvents(CzgConfig2 czgConfig)
		{
			base.UnwireCzgEvents(czgConfig);

			czgConfig.CalculatedMeasuringList.CalculatedMeasuringAdded -= CalculatedMeasuringList_CalculatedMeasuringAdded;
			czgConfig.CalculatedMeasuringList.CalculatedMeasuringRemoved -= CalculatedMeasuringList_CalculatedMeasuringRemoved;
			czgConfig.CalculatedMeasuringList.ElementCzgParamenterChanged -= CalculatedMeasuringList_ElementCzgParamenterChanged;
			czgConfig.CalculatedMeasuringList.CalculatedMeasuringMoved -= CalculatedMeasuringList_CalculatedMeasuringMoved;
		}

		#region Обработчики событий

		/// <summary>
		/// Обработчик добавления вычисляемого параметра.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Melrevio.CZGLib.CZG.CzgElementEventArgs"/> instance containing the event data.</param>
		private void CalculatedMeasuringList_CalculatedMeasuringAdded(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
		{
			_view.RequestUpdateView();
		}
		
		/// <summary>
		/// Обработчик удаления вычисляемого параметра.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Melrevio.CZGLib.CZG.CzgElementEventArgs"/> instance containing the event data.</param>
		private void CalculatedMeasuringList_CalculatedMeasuringRemoved(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
		{
			// The removed element is dropped from the selection so that later commands never act
			// on an element that is no longer in the list.
			if (SelectedCalculatedMeasurings.Contains(e.Element))
				SelectedCalculatedMeasurings = SelectedCalculatedMeasurings.Except(new[] { e.Element }).ToArray();
			_view.RequestUpdateView();
		}

		/// <summary>
		/// Обработчик изменения любого параметра вычисляемой величины.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Melrevio.CZGLib.CZG.CzgElementEventArgs"/> instance containing the event data.</param>
		private void CalculatedMeasuringList_ElementCzgParamenterChanged(object sender, CzgElementEventArgs<ICzgElement> e)
		{
			// Only the row at the changed element's index is refreshed, not the whole view.
			_view.RequestUpdateCalculatedMeasuringView(e.Element.Index);
		}

		private void CalculatedMeasuringList_CalculatedMeasuringMoved(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
		{
			_view.RequestUpdateView();
		}

		#endregion Обработчики событий

		#region Команды модели представления

		#region Вычисляемые величины

		/// <summary>Команда вставки</summary>
		public IViewModelCommand InsertCalculatedMeasuringCommand
		{
			get
			{
				if (m_AddCalculatedMeasuringCommand == null)
					m_AddCalculatedMeasuringCommand = new ViewModelDelegateCommand { ExecuteDelegate = AddMeasuring };
				return m_AddCalculatedMeasuringCommand;
			}
		}

		/// <summary>
		/// Добавляет измерения.
		/// </summary>
		private void AddMeasuring()
		{
			int maxCount = ExceedsLimitMaxCountCalcMeasure();
			if (maxCount < 1)
				return;
			string Description = String.Format(CultureInfo.CurrentCulture, Resources.CzgConfig_ProtectsView_Добавление_элементов, maxCount);

			using (ValueEditorForm edit = new ValueEditorForm(Description, Resources.CalcMeasureCount, 1, maxCount))
			{
				edit.Type = ValueEditorForm.ValueType.Integer;
				if (edit.ShowDialog() != DialogResult.OK)
					return;

				// The count is checked again after the dialog. Values outside 1..maxCount are
				// rejected with a message.
				int countAdd = Convert.ToInt32(edit.Value, CultureInfo.CurrentCulture);

				if (countAdd > maxCount || countAdd < 1)
				{
					Common.Common.ShowError(Resources.AddCountProtect_Value, maxCount);
					return;
				}
				// New entries go right after the last selected entry. With no selection the index
				// is -1, so they are inserted at index 0.
				int index = m_SelectedCalculatedMeasurings != null && m_SelectedCalculatedMeasurings.Count > 0 ?
					m_SelectedCalculatedMeasurings.Last().Index : -1;

				ICzgCommand command = _calculatedMeasuringsCommands.InsertCalculatedMeasuring_CreateCommand
					(index + 1, countAdd, isConfig4509_5002);
				// Command failures are only logged. The user gets no message and the list stays as
				// the command left it.
				try
				{     ExecuteCommand(command);   }
				catch (Exception)
				{
					Log.Info(CultureInfo.CurrentCulture, Melrevio.Common.Properties.Resources.OperationWithError, Resources.CalculatedMeasuringsCommands_AddCalculatedValue);
				}
			}
		}

		/// <summary>
		/// Удаляет выбранные вычисляемые величины.
		/// </summary>
		private void RemoveCalculateMeasuring()
		{
			try
			{   ExecuteCommand(_calculatedMeasuringsCommands.RemoveCalculatedMeasurings_CreateCommand(SelectedCalculatedMeasurings));   }
			catch (Exception)
			{
				Log.Info(CultureInfo.CurrentCulture, Melrevio.Common.Properties.Resources.OperationWithError, Resources.CalculatedMeasuringsCommands_RemoveCalculatedValues);
			}
		}

		/// <summary>Команда удаления вычисляемых величин.</summary>
		public IViewModelCommand RemoveSelectedCalculatedMeasuringsCommand
		{
			get
			{
				if (m_RemoveSelectedCalculatedMeasuringsCommand == null)
				{
					m_RemoveSelectedCalculatedMeasuringsCommand = new ViewModelDelegateCommand { EnabledDelegate = () => SelectedCalculatedMeasurings.Any(), ExecuteDelegate = () => RemoveCalculateMeasuring() };
				}
				return m_RemoveSelectedCalculatedMeasuringsCommand;
			}
		}

		#endregion Вычисляемые величины

		/// <summary>
		/// Изменяет параметры измерений.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newValue"> новое значение </param>
		/// <param name="commandName">Имя команды.</param>
		/// <param name="column"> колонка </param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringParams(List<CalculatedMeasuring> calculatedMeasuring,
			bool newValue, string commandName, DataGridViewColumn column)
		{
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			try
			{
				ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringParameters_CreateCommand(calculatedMeasuring,
					newValue, commandName, column));
			}
			catch (Exception)
			{
				Log.Info(CultureInfo.CurrentCulture, Melrevio.Common.Properties.Resources.OperationWithError, Resources.CalculatedMeasuringsViewModel_ChangeCalculatedMeasuringParams_Изменение_параметра);
			}
		}

		/// <summary>
		/// Проверяет не привысит ли кол-во вычисляемых величин лимита после вставки
		/// </summary>
		/// <returns>возвращает максимально возможное количество вычисляемых вставки</returns>
		private int ExceedsLimitMaxCountCalcMeasure()
		{
			// The maximum count comes from the device limit "CalcMeasure_MaxCount". If that limit
			// is missing, it falls back to 512. A DefaultValue that is not a number makes
			// int.Parse throw.
			LzgLimitEnum limCalcMeasMaxVals = CzgConfig.LZGConfig.LimitsList["CalcMeasure_MaxCount"] as LzgLimitEnum;
			int maxLimtCalcMaesure = limCalcMeasMaxVals != null ? int.Parse(limCalcMeasMaxVals.DefaultValue) : 512;
			int remainder = maxLimtCalcMaesure - CzgConfig.CalculatedMeasuringList.Count;

			// A result of -1 tells callers that there is no room, after the error has already been
			// shown.
			if (remainder < 1)
			{
				Common.Common.ShowError(string.Format(Melrevio.Common.Properties.Resources.CalculatedMeasuringsViewModel_AddMeasuring_MaxCount, maxLimtCalcMaesure));
				return -1;
			}
			else return remainder;
		}

		/// <summary>
		/// Вставить вычисляемые измерения
		/// </summary>
		public void PasteCalcMeasures(List<CalculatedMeasuring> calcMeasurings, int rowIndex)
		{
			int maxCount = ExceedsLimitMaxCountCalcMeasure();
			if (maxCount < 1)
				return;
			var names = CzgConfig.CalculatedMeasuringList.Select(x => x.Name);
			//копируем
			calcMeasurings.Select(cm =>
			{
				CalculatedMeasuring copy = new CalculatedMeasuring(cm);
				//если такое имя уже есть, задаем новое
				if (CzgConfig.CalculatedMeasuringList.Any(x => x.Name == copy.Name))
				{
					// Picks the lowest suffix n from 1 for which the formatted copy name is not
					// taken yet. The check uses names (a lazy query over the current list), and
					// all copies are added only after ToList, so copies in the same paste can be
					// given the same n.
					int num = Enumerable.Range(1, int.MaxValue)
						.FirstOrDefault(x => !names.Contains(String.Format(CultureInfo.CurrentUICulture, Resources.CalculatedMeasuringsView_Copy, cm.Name, x)));
					copy.Name = String.Format(CultureInfo.CurrentUICulture, Resources.CalculatedMeasuringsView_Copy, cm.Name, num);
				}
				return copy;
			})
				.Take(maxCount)
				.ToList()
				.ForEach(x =>
				{
					CzgConfig.CalculatedMeasuringList.Add(x);
					// Each added copy goes to the end of the list and is then moved to rowIndex.
					// rowIndex is incremented after each move, so the copies keep their clipboard
					// order. If rowIndex is 0 or out of range, the copies stay at the end.
					if (rowIndex > 0 && rowIndex < CzgConfig.CalculatedMeasuringList.Count)
						CzgConfig.CalculatedMeasuringList.MoveTo(rowIndex++, x);
				});
		}

		/// <summary>
		/// Изменяет имя вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newName">Новое имя.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringName(CalculatedMeasuring calculatedMeasuring, string newName)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			// A name that is unchanged, or blank after trimming, is ignored. newName must not be
			// null, because Trim is called on it.
			if (String.CompareOrdinal(calculatedMeasuring.Name, newName) == 0 || String.IsNullOrEmpty(newName.Trim()))
				return;
			//Если мы в пакетном редактирование, сразу меняем имя.
			int index;
			if (CzgConfig.CzgVersion >= "4.5.0.3" && !Common.Common.CalcMeasCharsIsEnabled(newName, out index))
			{
				Common.Common.ShowError(String.Format(Resources.CalculatedMeasuringsView_4_5_0_3_IncorrectSimbolInName, index + 1));
			}
			else if (calculatedMeasuring.Owner.InBatchChanging)
				calculatedMeasuring.Name = newName;

			//Создаем комманду на изменение имени.
			else
				ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringName_CreateCommand(calculatedMeasuring, newName));
		}

		/// <summary>
		/// Изменяет формулу вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newFormula">Новая формула.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringFormula(CalculatedMeasuring calculatedMeasuring, string newFormula)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (String.CompareOrdinal(calculatedMeasuring.DisplayFormula, newFormula) == 0)
				return;
			//Если мы в пакетном редактирование, сразу меняем формулу
			if (calculatedMeasuring.Owner.InBatchChanging)
				calculatedMeasuring.DisplayFormula = newFormula;
			else

				try
				{
					ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringFormula_CreateCommand(calculatedMeasuring, newFormula));
				}
				catch (Exception)
				{
					Log.Info(CultureInfo.CurrentCulture, Melrevio.Common.Properties.Resources.OperationWithError, Resources.CalculatedMeasuringsCommands_ChangeCalculatedValueFormula);
				}
		}

		/// <summary>
		/// Изменяет формулу вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newFormula">Новая умная формула.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringSmartFormula(CalculatedMeasuring calculatedMeasuring, string newFormula)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (String.CompareOrdinal(calculatedMeasuring.SmartFormula, newFormula) == 0)
				return;
			//Если мы в пакетном редактирование, сразу меняем формулу
			if (calculatedMeasuring.Owner.InBatchChanging)
				calculatedMeasuring.SmartFormula = newFormula;
			else

				try
				{
					ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringSmartFormula_CreateCommand(calculatedMeasuring, newFormula));
				}
				catch (Exception)
				{
					Log.Info(CultureInfo.CurrentCulture, Melrevio.Common.Properties.Resources.OperationWithError, Resources.CalculatedMeasuringsCommands_ChangeCalculatedValueFormula);
				}
		}
		
		/// <summary>
		/// Изменяет формат вывода вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newOutputFormat">Новый формат вывода.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringOutputFormat(CalculatedMeasuring calculatedMeasuring, string newOutputFormat)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (String.CompareOrdinal(calculatedMeasuring.OutputFormat, newOutputFormat) == 0)
				return;
			//Если мы в пакетном редактирование, сразу меняем формат вывода
			if (calculatedMeasuring.Owner.InBatchChanging)
				calculatedMeasuring.OutputFormat = newOutputFormat;
			else
				try
				{
					ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringOutputFormat_CreateCommand(calculatedMeasuring, newOutputFormat));
				}
				catch (Exception)
				{
					Log.Info(CultureInfo.CurrentCulture, Melrevio.Common.Properties.Resources.OperationWithError, Resources.CalculatedMeasuringsCommands_ChangeCalculatedValueOutputFormat);
				}
		}

		/// <summary>
		/// Изменяет флаг видимости вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newIsVisible">Новый флаг видимости.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringIsVisible(CalculatedMeasuring calculatedMeasuring, bool newIsVisible)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (calculatedMeasuring.IsVisible == newIsVisible)
				return;
			//Создаем команду на изменение флага видимости.
			try
			{
				ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringIsVisible_CreateCommand(calculatedMeasuring, newIsVisible));
			}
			catch (Exception)
			{
				Log.Info(CultureInfo.CurrentCulture, Melrevio.Common.Properties.Resources.OperationWithError, Resources.CalculatedMeasuringsCommands_ChangeCalculatedMeasuringIsVisible_CreateCommand_ChanngingIsVisible);
			}
		}

		/// <summary>
		/// Изменяет ед. измерения вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newMeasuringUnit">Новая ед. измерения.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringUnit(CalculatedMeasuring calculatedMeasuring, LZGUnit newMeasuringUnit)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (newMeasuringUnit == calculatedMeasuring.MeasuringUnit)
				return;
			//Создаем команду на изменение ед. измерения.
			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringUnit_CreateCommand(calculatedMeasuring, newMeasuringUnit, isConfig4509_5002));
		}

		/// <summary>
		/// Изменяет пределы вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newLimits">Новые пределы.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringRangeLimits(CalculatedMeasuring calculatedMeasuring, RangeLimitsItem newLimits)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			// The change is skipped only if all six limits are equal to the current ones.
			// newLimits must not be null and must hold at least six values.
			if (Enumerable.Range(0, 6).ToList().All(x => Math.Abs(newLimits.Limits[x] - calculatedMeasuring.RangeLimits_Params[x].Value) < double.Epsilon))
				return;
			//Создаем команду на изменение пределов.
			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringRangeLimits_CreateCommand(calculatedMeasuring, newLimits));
		}

		/// <summary>
		/// Изменяет режим измерения вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newUnitMode">Новый режим измерения.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringUnitMode(CalculatedMeasuring calculatedMeasuring, UnitMode newUnitMode)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (newUnitMode == calculatedMeasuring.MeasuringUnitMode)
				return;
			//Создаем команду на изменение режима измерения.
			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringUnitMode_CreateCommand(calculatedMeasuring, newUnitMode));
		}

		/// <summary>
		/// Изменяет коэффициэнт сглаживания измеряемого параметра.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newSmoothCoeff">Новый коэффициэнт сглаживания.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringSmoothCoeff(CalculatedMeasuring calculatedMeasuring, double newSmoothCoeff)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (Math.Abs(newSmoothCoeff - calculatedMeasuring.SmoothCoeff) < double.Epsilon)
				return;
			//Создаем команду на изменение коэффициэнта сглаживания.
			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringSmoothCoeff_CreateCommand(calculatedMeasuring, newSmoothCoeff));
		}

		/// <summary>
		/// Изменяет максимальное значение вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newMaxValue">Новое максимальное значение.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringMaxValue(CalculatedMeasuring calculatedMeasuring, float newMaxValue)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			// Negative maximums are rejected before the equality check.
			if (newMaxValue < 0)
			{
				Common.Common.ShowError(Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_The_maximum_value_should_be_non_negative_floating_point_number);
				return;
			}
			if (Math.Abs(newMaxValue - calculatedMeasuring.MaxValue) < double.Epsilon)
				return;
			//Создаем команду на изменение макимального значения.
			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringMaxValue_CreateCommand(calculatedMeasuring, newMaxValue));
		}

		/// <summary>
		/// Изменяет зону нечувствительности вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newDeadBand">Новая зона нечувствительности в %.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringDeadBand(CalculatedMeasuring calculatedMeasuring, int newDeadBand)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (newDeadBand == calculatedMeasuring.DeadBand)
				return;
			//Создаем команду на изменение зоны нечувствительности в %.
			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringDeadBand_CreateCommand(calculatedMeasuring, newDeadBand));
		}

		/// <summary>
		/// Изменяет зону нечувствительности вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newDeadBandPercent">Новая зона нечувствительности в %.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringDeadBandPercent(CalculatedMeasuring calculatedMeasuring, double newDeadBandPercent)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			// Only 0..100 % is accepted.
			if (newDeadBandPercent < 0 || newDeadBandPercent > 100)
			{
				Common.Common.ShowError(Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Percentage_Deadband_Value_should_be_non_negative_floating_point_number);
				return;
			}
			// The stored dead band is in thousandths of a percent. Example: 2.5 % gives 2500, and
			// 100 % gives 100000. Rounding means changes smaller than 0.0005 % give the same value
			// and are ignored.
			int newDeadBand = (int)Math.Round(newDeadBandPercent * 1000);
			if (newDeadBand == calculatedMeasuring.DeadBand)
				return;
			//Создаем команду на изменение зоны нечувствительности в %.
			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringDeadBand_CreateCommand(calculatedMeasuring, newDeadBand));
		}

		/// <summary>
		/// Изменяет зону нечувствительности вычисляемого измерения.
		/// </summary>
		/// <param name="calculatedMeasuring">Вычисляемое измерение.</param>
		/// <param name="newDeadBandAbsolute">Новая зона нечувствительности в абсолютных единицах.</param>
		/// <exception cref="ArgumentNullException">Параметр calculatedMeasuring является пустой ссылкой (Nothing в Visual Basic).</exception>
		public void ChangeCalculatedMeasuringDeadBandAbsolute(CalculatedMeasuring calculatedMeasuring, float newDeadBandAbsolute)
		{
			//Проверк на пустую ссылку на объект и его реальные изменения.
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			// The allowed absolute dead band is 0..MaxValue. If MaxValue is 0, only 0 passes, and
			// it is stored as 0 without the division below.
			if (newDeadBandAbsolute < 0 || newDeadBandAbsolute > calculatedMeasuring.MaxValue)
			{
				Common.Common.ShowError(String.Format(Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Deadband_Value_must_be_positive_number_in_range, 0, calculatedMeasuring.MaxValue));
				return;
			}
			// The absolute value is scaled to the same thousandths-of-a-percent unit relative to
			// MaxValue. Example: 5 at MaxValue 200 gives 5*100000/200 = 2500 (2.5 %). The range
			// check above keeps the result between 0 and 100000.
			int newDeadBand = calculatedMeasuring.MaxValue == 0 ? 0 : (int)Math.Round((newDeadBandAbsolute * 100000.0) / calculatedMeasuring.MaxValue);
			if (newDeadBand == calculatedMeasuring.DeadBand)
				return;
			//Создаем команду на изменение зоны нечувствительности в %.
			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringDeadBand_CreateCommand(calculatedMeasuring, newDeadBand));
		}

		//4.5.0.4
		/// <summary>
		/// Изменить разрешение во встроенном ПО ПРОФ
		/// </summary>
		public void ChangeCalculatedMeasuringEnableInProFree(CalculatedMeasuring calculatedMeasuring, bool enableInProFree)
		{
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (enableInProFree == calculatedMeasuring.EnableInFree)
				return;

			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringEnableInProFree_CreateCommand(calculatedMeasuring, enableInProFree));
		}

		// 4.5.0.7
		/// <summary>
		/// Выдавать результат во встроенное програмное обеспечение ( Ф )
		/// </summary>
		public void ChangeCalculatedMeasuringPushResToFP(CalculatedMeasuring calculatedMeasuring, bool pushToFP)
		{
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (pushToFP == calculatedMeasuring.PushToFP)
				return;
			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringPushToFT_CreateCommand(calculatedMeasuring, pushToFP));
		}

		/// <summary>
		/// переставить осциллографирование
		/// </summary>
		public void ChangeCalculatedMeasuringOscillography(CalculatedMeasuring calculatedMeasuring, bool oscillography)
		{
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (oscillography == calculatedMeasuring.Oscillography)
				return;

			ExecuteCommand(_calculatedMeasuringsCommands
				.ChangeCalculatedMeasuringOscillography_CreateCommand(calculatedMeasuring, oscillography));
		}

		/// <summary>
		///  Включает проверку диапазонов
		/// </summary>
		public void ChangeCalculatedMeasuringRangeLimitsEnable(CalculatedMeasuring calculatedMeasuring, bool newValue)
		{
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (newValue == calculatedMeasuring.RangeLimitsEnabled)
				return;
			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringRangeLimitsEnable_CreateCommand (calculatedMeasuring, newValue));
		}

		/// <summary>
		/// Изменить имя канала
		/// </summary>
		public void ChangeCalculatedMeasuringChannelName(CalculatedMeasuring calculatedMeasuring, string newValue)
		{
			if (calculatedMeasuring == null)
				throw new ArgumentNullException("calculatedMeasuring");
			if (newValue == calculatedMeasuring.OscillChannelName)
				return;
			ExecuteCommand(_calculatedMeasuringsCommands.ChangeCalculatedMeasuringChannelName_CreateCommand(calculatedMeasuring, newValue));
		}
		#endregion Команды модели представления

		#region Команды перемещения
		public IViewModelCommand MoveSelectedMeasuringsUp
		{
			get => m_MoveSelectedMeasuringsUp ?? (m_MoveSelectedMeasuringsUp = new ViewModelDelegateCommand
			{
				EnabledDelegate = () => SelectedCalculatedMeasurings.Any(),
				ExecuteDelegate = () => ExecuteCommand(_calculatedMeasuringsCommands.MoveCalculatedMeasuringsUp_CreateCommand(SelectedCalculatedMeasurings))
			});
		}

		public IViewModelCommand MoveSelectedMeasuringsDown
		{
			get => m_MoveSelectedMeasuringsDown ?? (m_MoveSelectedMeasuringsDown = new ViewModelDelegateCommand
			{
				EnabledDelegate = () => SelectedCalculatedMeasurings.Any(),
				ExecuteDelegate = () => ExecuteCommand(_calculatedMeasuringsCommands.MoveCalculatedMeasuringsDown_CreateCommand(SelectedCalculatedMeasurings))
			});
		}
		#endregion

		#region Обновление модели представления.

		/// <summary>
		/// Обновляет состояние модели и ее команд согласно состоянию CzgConfig.
		/// </summary>
		public override void Update()
		{
			base.Update();
			// The items are rebuilt from the configuration on every update. Item instances held
			// from before an update are no longer in the collection.
			_calculatedMeasuringItems.Clear();
			if (CzgConfig != null)
			{
				_calculatedMeasuringItems.AddRange(CzgConfig.CalculatedMeasuringList.Select(item => new CalculatedMeasuringItem(this, item)));
			}
		}

		#endregion Обновление модели представления.

		#region Элементы представления

		/// <summary>
		/// Элемент представления выч. величины
		/// </summary>
		public class CalculatedMeasuringItem
		{
			/// <summary>Слводельная модель представления.</summary>
			private readonly CalculatedMeasuringsViewModel _ownerViewModel;

			/// <summary>
			/// Выч. величина
			/// </summary>
			public CalculatedMeasuring CalculatedMeasuring { get; private set; }

			/// <summary>
			/// Number
			/// </summary>
			public int Number { get { return CalculatedMeasuring.Index + 1; } }

			/// <summary>
			/// Name
			/// </summary>
			public string Name
			{
				get { return CalculatedMeasuring.Name; }
				set
				{
					// The new name is ignored without any message if it is empty or if it matches,
					// ignoring case, another entry or any CalculatedMeasuringSetting. The entry's
					// own current name does not count as a clash.
					if (!string.IsNullOrEmpty(value) && !_ownerViewModel.CzgConfig.CalculatedMeasuringList.Any(x => x.Name.Equals(value, StringComparison.OrdinalIgnoreCase) && x != CalculatedMeasuring)
						&& !_ownerViewModel.CzgConfig.CalculatedMeasuringSettingList.Any(x => x.Name.Equals(value, StringComparison.OrdinalIgnoreCase)))
					{
						// The length limit applies only when an oscillography channel name is set.
						if (!string.IsNullOrEmpty(OscillChanelName) && value.Length > Settings.Default.MaxSignalDesignationLength)
						{
							Common.Common.ShowError(String.Format(Melrevio.Common.Properties.Resources.MaxNameLengthExceed, Settings.Default.MaxSignalDesignationLength));
						}
						else
							_ownerViewModel.ChangeCalculatedMeasuringName(CalculatedMeasuring, value);
					}
				}
			}

			/// <summary>
			/// Formula
			/// </summary>
			public string Formula
			{
				get { return CalculatedMeasuring.DisplayFormula; }
				set { _ownerViewModel.ChangeCalculatedMeasuringFormula(CalculatedMeasuring, value); }
			}

			/// <summary>
			/// SmartFormula
			/// </summary>
			public string SmartFormula
			{
				get { return CalculatedMeasuring.SmartFormula; }
				set { _ownerViewModel.ChangeCalculatedMeasuringSmartFormula(CalculatedMeasuring, value); }
			}

			/// <summary>
			/// OutputFormat
			/// </summary>
			public string OutputFormat
			{
				get { return CalculatedMeasuring.OutputFormat; }
				set
				{
					float temp;
					if (string.IsNullOrEmpty(value) || !DataParser.TryParseFloat(value, out temp))
						value = Formatter.OutputFormat("3.2", true); //если не удалось, то возвращаем формат по умолчанию
					_ownerViewModel.ChangeCalculatedMeasuringOutputFormat(CalculatedMeasuring, value);
				}
			}

			/// <summary>
			/// OutputFormat простого формата
			/// </summary>
			public string OutputSimpleFormat
			{
				get { return Formatter.OutputFormat(CalculatedMeasuring.OutputFormat, false); }
				set
				{
					if (String.IsNullOrEmpty(value))
						return;
					// необходимо привести к определенному при генерации виду.
					string realValue = CalcMeasServices.NormalizeOutputFormat(value);
					_ownerViewModel.ChangeCalculatedMeasuringOutputFormat(CalculatedMeasuring, Formatter.OutputFormat(realValue, true));
				}
			}

			/// <summary>
			/// IsVisible
			/// </summary>
			public bool IsVisible
			{
				get { return CalculatedMeasuring.IsVisible; }
				set { _ownerViewModel.ChangeCalculatedMeasuringIsVisible(CalculatedMeasuring, value); }
			}

			/// <summary>
			/// MeasuringUnit
			/// </summary>
			public LZGUnit MeasuringUnit
			{
				get { return CalculatedMeasuring.MeasuringUnit; }
				set
				{
					// Switching to MultUnits first resets the max value, dead band and range
					// limits. Each reset is its own command, so each is undone separately from the
					// unit change.
					if (value.Unit == Unit.MultUnits)
					{
						_ownerViewModel.ChangeCalculatedMeasuringMaxValue(CalculatedMeasuring, 1f);
						_ownerViewModel.ChangeCalculatedMeasuringDeadBand(CalculatedMeasuring, 0);
						_ownerViewModel.ChangeCalculatedMeasuringRangeLimitsEnable(CalculatedMeasuring, false);
						_ownerViewModel.ChangeCalculatedMeasuringRangeLimits(CalculatedMeasuring,new RangeLimitsItem());
					}
					else if (CalculatedMeasuring.MeasuringUnit.Unit == Unit.MultUnits)
					{
						_ownerViewModel.ChangeCalculatedMeasuringMaxValue(CalculatedMeasuring, 65535);
						_ownerViewModel.ChangeCalculatedMeasuringDeadBand(CalculatedMeasuring, 100);
					}
					

					// The unit change runs after the dependent resets. The resets check
					// CalculatedMeasuring.MeasuringUnit, which is still the old unit at that
					// point.
					_ownerViewModel.ChangeCalculatedMeasuringUnit(CalculatedMeasuring, value);
					_ownerViewModel._view.RequestUpdateView();
					if (_ownerViewModel.CzgConfig.CzgVersion <= "4.5.0.8") return;
					//4.5.0.9 и выше
					string st = Regex.Replace(value.ToString(), @"[\.!,\s:;?]", "");

					// The mode is assigned directly, not through a command, so undoing the unit
					// change does not restore the previous mode.
					CalculatedMeasuring.MeasuringUnitMode = (st.Equals(Resources.CalculatedMeasuringsViewModel_pu)) ? UnitMode.Percent : UnitMode.Absolute;

				}
			}

			/// <summary>
			/// IsNominal
			/// </summary>
			public bool IsNominal
			{
				get { return CalculatedMeasuring.MeasuringUnitMode == UnitMode.Percent; }
				set { _ownerViewModel.ChangeCalculatedMeasuringUnitMode(CalculatedMeasuring, value ? UnitMode.Percent : UnitMode.Absolute); }
			}

			/// <summary>
			/// BtnFormulaText
			/// </summary>
			public string BtnFormulaText {
				get { return "ƒ"; }
				set { }
			}

			/// <summary>
			/// BtnFormatText
			/// </summary>
			public string BtnFormatText {
				get { return "F"; }
				set { }
			}

			/// <summary>
			/// BtnEdIzmText
			/// </summary>
			public string BtnEdIzmText {
				get { return "[ ]";} 
				set { }
			}

			/// <summary>
			/// SmoothCoeff
			/// </summary>
			public double SmoothCoeff
			{
				get { return CalculatedMeasuring.SmoothCoeff; }
				set {
					// Zero and negative smoothing coefficients are rejected with a message.
					if (value <= 0)
						Common.Common.ShowError(String.Format(CultureInfo.CurrentCulture, Resources.CalculatedMeasuringValue_Значение_введено_неверно__Требуется_ввести_положительное_число_), Application.ProductName);
					else
						_ownerViewModel.ChangeCalculatedMeasuringSmoothCoeff(CalculatedMeasuring, value); 
				}
			}

			/// <summary>
			/// MaxValue
			/// </summary>
			public float MaxValue
			{
				get { return CalculatedMeasuring.MaxValue; }
				set {
					// MaxValue is fixed while the unit is MultUnits.
					if (MeasuringUnit.Unit == Unit.MultUnits) return;
					_ownerViewModel.ChangeCalculatedMeasuringMaxValue(CalculatedMeasuring, value); 
				_ownerViewModel._view.RequestUpdateView();
			}
			}

			//4.5.0.7
			/// <summary>
			/// Выдавать результат во встроенное програмное обеспечение ( Ф )
			/// </summary>
			public bool PushToFP
			{
				get { return CalculatedMeasuring.PushToFP; }
				set { _ownerViewModel.ChangeCalculatedMeasuringPushResToFP(CalculatedMeasuring, value); }
			}

			//4.5.0.4
			/// <summary>
			/// Разрешение во встроенном программном обеспечении
			/// </summary>
			public bool EnableInFree
			{
				get { return CalculatedMeasuring.EnableInFree; }
				set { _ownerViewModel.ChangeCalculatedMeasuringEnableInProFree(CalculatedMeasuring, value); }
			}

			/// <summary>
			/// DeadBandPercent
			/// </summary>
			public double DeadBandPercent
			{
				get
				{
					// Under MultUnits the dead band is shown as 0 and cannot be edited.
					if (MeasuringUnit.Unit == Unit.MultUnits)
						return 0;
					// Example: a stored 2500 is shown as 2.5 %.
					return (double)(CalculatedMeasuring.DeadBand / 1000.0);
				}
				set
				{
					if (MeasuringUnit.Unit == Unit.MultUnits)
						return;
					_ownerViewModel.ChangeCalculatedMeasuringDeadBandPercent(CalculatedMeasuring, value);
					_ownerViewModel._view.RequestUpdateView();
				}
			}

			/// <summary>
			/// DeadBandAbsolute
			/// </summary>
			public float DeadBandAbsolute
			{
				get
				{
					if (MeasuringUnit.Unit == Unit.MultUnits)
						return 0;
					// This is the inverse of ChangeCalculatedMeasuringDeadBandAbsolute. Example:
					// 2500 at MaxValue 200 gives 2500*200/100000 = 5.
					return (float) (CalculatedMeasuring.DeadBand*MaxValue/100000.0);
				}
				set
				{
					if (MeasuringUnit.Unit == Unit.MultUnits)
						return;
					_ownerViewModel.ChangeCalculatedMeasuringDeadBandAbsolute(CalculatedMeasuring, value);
					_ownerViewModel._view.RequestUpdateView();
				}
			}

			//4.5.0.7
			public bool Oscillography
			{
				get => CalculatedMeasuring.Oscillography;
				set => _ownerViewModel.ChangeCalculatedMeasuringOscillography(CalculatedMeasuring, value);
			}

			//4.5.0.7
			public bool RangeLimitsEnable
			{
				get => CalculatedMeasuring.RangeLimitsEnabled;
				set => _ownerViewModel.ChangeCalculatedMeasuringRangeLimitsEnable(CalculatedMeasuring, value);
			}

			//4.5.0.7
			public string OscillChanelName
			{
				get => CalculatedMeasuring.OscillChannelName;
				set
				{
					_ownerViewModel.ChangeCalculatedMeasuringChannelName(CalculatedMeasuring, value);
					_ownerViewModel._view.RequestUpdateView();
				}
			}

			//4.5.0.7
			public string RangeLimits
			{
				get
				{
					string res = String.Empty;
					// The six range limits are joined as "v; " each, including after the last
					// value.
					Enumerable.Range(0, 6).ToList()
						.ForEach(x => { res += CalculatedMeasuring.RangeLimits_Params[x].Value + "; "; });
					return res;
				}
			}

			public string RangeLimitsBtn
			{
				get => "...";
				set { }
			}

			/// <summary>
			/// Both arguments are required. The item reads and writes through the given measuring
			/// and routes all edits through the owner view model.
			/// </summary>
			public CalculatedMeasuringItem(CalculatedMeasuringsViewModel ownerViewModel, CalculatedMeasuring calculatedMeasuring)
			{
				if (ownerViewModel == null)
					throw new ArgumentNullException("ownerViewModel");
				if (calculatedMeasuring == null)
					throw new ArgumentNullException("calculatedMeasuring");

				_ownerViewModel = ownerViewModel;
				CalculatedMeasuring = calculatedMeasuring;
			}
		}
		#endregion Элементы представления
	}
}
