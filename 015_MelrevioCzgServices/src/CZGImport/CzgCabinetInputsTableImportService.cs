using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Melrevio.CzgServices.CooperationConfigWithExcel;
using Melrevio.CzgServices.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CzgServices.CZGImport
{
	/// <summary>
	/// Содержит состояние асинхронного выполнения операции.
	/// </summary>
	public class ShkafInputsTableImportAsyncState
	{
		/// <summary>
		/// Written on the worker thread before the completion post, so a caller holding the
		/// IAsyncResult state can read the failure.
		/// </summary>
		public Exception Exception { get; internal set; }
	}

	/// <summary>
	/// Содержит данные завершения выполнения асинхронной операции.
	/// </summary>
	public class ShkafInputsTableImportCompletedEventArgs : EventArgs
	{
		public Exception Exception { get; private set; }

		public ShkafInputsTableImportCompletedEventArgs(Exception exception)
		{
			Exception = exception;
		}
	}

	/// <summary>
	/// Класс, асинхронно выполняющий загрузку данных таблицы ввода входных сигналов шкафа в конфигурацию СГ.
	/// </summary>
	public class CzgCabinetInputsTableImportService : Component
	{
		/// <summary>
		/// Сообщения, полученные при ходе выполнения
		/// </summary>
		public IEnumerable<WorkerMessage> ParserMessages { get; private set; }
		/// <summary>
		/// Both message lists are read-only views of the private lists; they show the contents as
		/// of the last import and are cleared when the next import starts.
		/// </summary>
		public IEnumerable<WorkerMessage> CzgConfigBuilderMessages { get; private set; }

		private List<WorkerMessage> _parserMessages = new List<WorkerMessage>();
		private List<WorkerMessage> _czgConfigBuilderMessages = new List<WorkerMessage>();

		#region Конструктор

		public CzgCabinetInputsTableImportService()
		{
			ParserMessages = _parserMessages.AsReadOnly();
			CzgConfigBuilderMessages = _czgConfigBuilderMessages.AsReadOnly();
		}

		#endregion

		#region Вспомогательные функции класса, выполняющего фоновую работу

		#region События
		/// <summary>
		/// Делегат, сообщающий текущее состояние выполнения.
		/// </summary>
		/// <param name="status">текст состояния</param>
		public delegate void GetStatusHandler(string status);

		public event GetStatusHandler StatusHandler = null;
		/// <summary>
		/// событие, вызываемое в контексте потока куда был отправлен запрос
		/// </summary>
		public event EventHandler ExecuteStarted;
		/// <summary>
		/// событие, вызываемое по окончанию использования потока, куда был отправлен запрос.
		/// вызывается независимо от результата выполнения. результат (если выброшено исключение) поставляется в аргументе
		/// </summary>
		public event EventHandler<ShkafInputsTableImportCompletedEventArgs> ExecuteCompleted;
		/// <summary>
		/// событие о прогрессе выполнения.
		/// </summary>
		public event ProgressChangedEventHandler ExecuteProgressChanged;
		#endregion
		#region вспомогательные методы для вызова событий, пригодные к использованию в потоках
		/// <summary>
		/// вызов события ExecuteStarted в потоке asyncOp
		/// </summary>
		/// <param name="asyncOp">поток, в котором вызывается обработчик события ExecuteStarted</param>
		protected virtual void OnExecuteStarted(AsyncOperation asyncOp)
		{
			if (ExecuteStarted != null)
			{
				// Post runs the handler on the context captured when the operation was created,
				// not on the worker thread.
				asyncOp.Post(state => ExecuteStarted(this, new EventArgs()), null);
			}
		}
		/// <summary>
		/// вызов события ExecuteCompleted в потоке asyncOp
		/// </summary>
		/// <param name="asyncOp">поток, в котором вызывается обработчик события ExecuteCompleted</param>
		/// <param name="exc">результат выполнения операции (null успешно, если ошибка выполнения - выброшенное исключение(Exception))</param>
		protected virtual void OnExecuteCompleted(AsyncOperation asyncOp, Exception exc)
		{
			((ShkafInputsTableImportAsyncState)asyncOp.UserSuppliedState).Exception = exc;
			// PostOperationCompleted ends the AsyncOperation, so no Post may follow it; that is
			// why it is only called from finally.
			if (ExecuteCompleted != null)
			{
				// Exception argument is pass into user's event handler
				asyncOp.PostOperationCompleted(
					state => ExecuteCompleted(
						this,
						new ShkafInputsTableImportCompletedEventArgs(exc)),
					null);
			}
		}
		/// <summary>
		/// вызов события ExecuteProgressChanged в потоке asyncOp
		/// </summary>
		/// <param name="asyncOp">поток, в котором вызывается обработчик события ExecuteProgressChanged</param>
		/// <param name="progress">текущее состояние выполнения операции (в процентах)</param>
		/// <param name="message">сообщение, передаваемое обработчику события</param>
		protected virtual void OnExecuteProgressChanged(AsyncOperation asyncOp, int progress, string message)
		{
			if (ExecuteProgressChanged != null)
			{
				asyncOp.Post(state => ExecuteProgressChanged(this,
					new ProgressChangedEventArgs(progress, message)), null);
			}
		}
		/// <summary>
		/// A null message lets the handler tell a plain percent step from a stage change.
		/// </summary>
		protected void OnExecuteProgressChanged(AsyncOperation asyncOp, int progress)
		{
			OnExecuteProgressChanged(asyncOp, progress, null);
		}
		#endregion

		#region функционал объекта, выполняющего работу

		#region Синхронный вариант (инкапсулированный)
		/// <summary>
		/// Делегат метода загрузки части данных таблицы в конфигурацию.
		/// </summary>
		private delegate void ShkafInputsDataImportMethod(IFunctionalSchemeData dp, CZGConfig czgConfig);

		/// <summary>
		/// функция выполняющая загрузку сигналов с таблицы(ввода входных сигналов шкафа)
		/// </summary>
		/// <remarks>
		/// выполнение этой процедуры производится в потоке необходимом.
		/// </remarks>
		/// <param name="options">параметры загрузки</param>
		/// <param name="czgConfig">объект, который модифицируется при загрузке конфигурации</param>
		/// <param name="asyncOp">объект-посредник(для вызова событий в других потоках)</param>
		public void Execute(ImportShkafInputTableOptionsForm options, CZGConfig czgConfig, AsyncOperation asyncOp)
		{
			if (options == null)
				throw new ArgumentNullException("options");
			if (czgConfig == null)
				throw new ArgumentNullException("czgConfig");

			Exception exc = null;
			try
			{
				// Сейчас вызывается обёртка для события в основном UI потоке
				OnExecuteStarted(asyncOp);
				int progress;
				// The assignment inside the argument records the current percent for the step
				// arithmetic below.
				OnExecuteProgressChanged(asyncOp, progress = 0, string.Format(Resources.Process_FileOpen, options.FileName));

                ExcelFunctionalScheme dataProvider = new ExcelFunctionalScheme(options.FileName);

				OnExecuteProgressChanged(asyncOp, progress = 40, Resources.ImportOfExcel_DataIsBeingImportedFromFile);
				#region быстрая загрузка конфигурации
				var importer = new CZGShkafInputsTableDataImporter
				{
                    UseAnsiCodeInImosNames = options.UseAnsiCodeInImosNames
				};

				// The order of additions is the execution order: blocks come before off-matrix
				// structure, and structure before matrix and off-matrix values, which depend on
				// it.
				var actions = new List<ShkafInputsDataImportMethod>();

				if (options.AllowImportClientData) actions.Add(importer.ImportClientData);
				if (options.AllowImportImos) actions.Add(importer.ImportShkafInputSignals);
				if (options.AllowImportBlocks) actions.Add(importer.ImportBlocksData);
				if (options.AllowImportOffMatrixStructure) actions.Add(importer.ImportOffMatrixStructure);
				if (options.AllowImportMatrixValues)
				{
					actions.Add(importer.ImportMatrixValues);
					actions.Add(importer.ImportOffMatrixValues);
				}
				if (options.AllowImportAnalogInputs) actions.Add(importer.ImportChains);
				if (options.AllowImportShkafAnalogInputs) actions.Add(importer.ImportAnalogInputs);
				if (options.AllowImportShkafDigitalOutputs) actions.Add(importer.ImportShkafDigitalOutputs);

				// The range 40 to 90 is split evenly between steps, e.g. 4 steps give 12 each; the
				// integer remainder is lost, and progress jumps to 100 at the end.
				int progressStep = actions.Count == 0 ? 0 : (90 - progress) / actions.Count;
				for (int k = 0; k < actions.Count; k++)
				{
					var importMethod = actions[k];
					// выполнение длительных загрузок конфигурации
					AutoResetEvent are = new AutoResetEvent(false);
					Exception importException = null;
					// Each import step runs on the synchronization context, normally the UI
					// thread, because it changes the configuration; the worker blocks until the
					// step finishes.
					asyncOp.Post(e =>
					{
						try
						{
							importMethod(dataProvider, czgConfig);
						}
						catch (Exception ex)
						{
							importException = ex;
						}
						finally
						{
							are.Set();
						}
					}, null);
					// If the context is the caller's own blocked thread, or a context that never
					// pumps, this wait never returns.
					are.WaitOne(); // Ожидаем, что поток закончит выполнение указанных действий
					if (importException != null)
						throw importException;
					OnExecuteProgressChanged(asyncOp, progress += progressStep);
				}
				#endregion

				OnExecuteProgressChanged(asyncOp, progress = 100, Resources.CzgCabinetInputsTableImportService_ImportСompleted);
			}
			catch (Exception ex)
			{
				exc = ex;
			}
			finally
			{
				// Обёртка для вызова события на синхронизирующем контексте
				OnExecuteCompleted(asyncOp, exc);
			}
		}
		/// <summary>
		/// функция выполняющая загрузку сигналов с FC
		/// </summary>
		/// <remarks>
		/// выполнение этой процедуры производится в потоке необходимом.
		/// </remarks>
		/// <param name="options">параметры загрузки</param>
		/// <param name="czgConfig">объект, который модифицируется при загрузке конфигурации</param>
		/// <param name="asyncOp">объект-посредник(для вызова событий в других потоках)</param>
		public void Execute(ImportOptionsForm2 options, CzgConfig2 czgConfig, AsyncOperation asyncOp)
		{
			Exception exception = null;
			try
			{
				OnExecuteStarted(asyncOp);
				OnExecuteProgressChanged(asyncOp, 10, Resources.MainForm_actImportDataFSFileParsing);
				var parser = new ExcelFunctionalSchemeV6Parser();
				FunctionalSchemeV6Data data = parser.ReadFromFile(options.FileName, czgConfig);
				// The message lists are cleared only after parsing succeeds, so a failed parse
				// leaves the previous messages visible.
				_parserMessages.Clear();
				_parserMessages.AddRange(parser.GetMessages());

				OnExecuteProgressChanged(asyncOp, 50, Resources.MainForm_actImportDataBuildingConfiguration);
				var configBuilder = new CzgConfigFromFunctionalSchemeV6Constructor();
				configBuilder.BuildCzgConfig(data, czgConfig, options);
				_czgConfigBuilderMessages.Clear();
				_czgConfigBuilderMessages.AddRange(configBuilder.GetMessages());
				OnExecuteProgressChanged(asyncOp, 100, Resources.MainForm_actImportDataFromShkafInputTable_Execute_Импорт_данных_из_функциональной_схемы_выполнен_успешно_);
			}
			catch (Exception ex)
			{
				exception = ex;
			}
			finally
			{
				OnExecuteCompleted(asyncOp, exception);
			}
		}
		/// <summary>
		/// функция выполняющая загрузку сигналов с FC
		/// </summary>
		/// <param name="options">параметры загрузки</param>
		/// <param name="czgConfig">объект, который модифицируется при загрузке конфигурации</param>
		public Exception ExecuteNotAsync(ImportOptionsForm2 options, CzgConfig2 czgConfig)
		{
			// Failures are returned instead of thrown, and no completion event is raised on this
			// path.
			Exception exception = null;
			try
			{
				var parser = new ExcelFunctionalSchemeV6Parser();
				FunctionalSchemeV6Data data = parser.ReadFromFile(options.FileName, czgConfig);
				_parserMessages.Clear();
				_parserMessages.AddRange(parser.GetMessages());

				// The status callback runs on the calling thread; it is raised only between
				// parsing and building.
				if (StatusHandler != null)
					StatusHandler(Resources.MainForm_actImportDataBuildingConfiguration);

				var configBuilder = new CzgConfigFromFunctionalSchemeV6Constructor();
				configBuilder.BuildCzgConfig(data, czgConfig, options);
				_czgConfigBuilderMessages.Clear();
				_czgConfigBuilderMessages.AddRange(configBuilder.GetMessages());
			}
			catch (Exception ex)
			{
				exception = ex;
			}
			return exception;
		}
		/// <summary>
		/// функция выполняющая загрузку сигналов с FC
		/// </summary>
		/// <param name="options">параметры загрузки</param>
		/// <param name="czgConfig">объект, который модифицируется при загрузке конфигурации</param>
		public Exception ExecuteNotAsync(ImportConfigOptionsForm options, CzgConfig2 czgConfig)
		{
			Exception exception = null;
			try
			{
				var parser = new ExcelConfigParser();
				ExcelConfigData data = parser.ReadFromFile(options.FileName, czgConfig);
				_parserMessages.Clear();
				_parserMessages.AddRange(parser.GetMessages());

				if (StatusHandler != null)
					StatusHandler(Resources.MainForm_actImportDataBuildingConfiguration);

				var configBuilder = new ExcelConfigBuilder();
				configBuilder.BuildCzgConfig(data, czgConfig, options);
				_czgConfigBuilderMessages.Clear();
				_czgConfigBuilderMessages.AddRange(configBuilder.GetMessages());
			}
			catch (Exception ex)
			{
				exception = ex;
			}
			return exception;
		}
		#endregion

		#region Асинхронный вариант
		/// <summary>
		/// Делегат, выполняющий синхронную загрузку табличной конфигурации шкафа.
		/// </summary>
		/// <remarks>
		/// Поток выполнения определяется реализацией AsyncOperationManager, формируется в методе BeginInvoke
		/// соответствующего делегата
		/// </remarks>
		/// <param name="options">параметры загрузки</param>
		/// <param name="czgConfig">конфигурация, заполняемая при загрузке</param>
		/// <param name="asyncOp">объект-посредник(для вызова событий в других потоках)</param>
		private delegate void ExecuteDelegate(ImportShkafInputTableOptionsForm options, CZGConfig czgConfig, AsyncOperation asyncOp);
		private delegate void ExecuteDelegate2(ImportOptionsForm2 options, CzgConfig2 czgConfig, AsyncOperation asyncOp);

		/// <summary>
		/// Функция выполняющая(запускающая) загрузку сигналов с FC ассинхронно.
		/// </summary>
		/// <param name="options">параметры загрузки</param>
		/// <param name="czgConfig">объект, который модифицируется при загрузке конфигурации</param>
		/// <returns>Объект, возвращаемый BeginInvoke корректно создаваемого делегата</returns>
		/// <remarks>
		/// Для корректной отправки обработчиков событий,
		/// перед использованием необходимо инициализировать AsyncOperationManager
		/// </remarks>
		public IAsyncResult ExecuteAsync(ImportShkafInputTableOptionsForm options, CZGConfig czgConfig)
		{
			ShkafInputsTableImportAsyncState state = new ShkafInputsTableImportAsyncState();
			// The operation captures the current SynchronizationContext, so this must be called on
			// the UI thread for events to reach it.
			AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(state);

			// The delegate runs Execute on a thread-pool thread; EndInvoke is never called, and
			// errors are reported only through ExecuteCompleted.
			IAsyncResult ar = new ExecuteDelegate(Execute).BeginInvoke(options, czgConfig, asyncOp, null /*callback*/, state);
			return ar;
		}

		/// <summary>
		/// Функция выполняющая(запускающая) загрузку сигналов с FC ассинхронно.
		/// </summary>
		/// <param name="importOptions">параметры загрузки</param>
		/// <param name="czgConfig">объект, который модифицируется при загрузке конфигурации</param>
		/// <returns>Объект, возвращаемый BeginInvoke корректно создаваемого делегата</returns>
		/// <remarks>
		/// Для корректной отправки обработчиков событий,
		/// перед использованием необходимо инициализировать AsyncOperationManager
		/// </remarks>
		public IAsyncResult ExecuteAsync(ImportOptionsForm2 importOptions, CzgConfig2 czgConfig)
		{
			ShkafInputsTableImportAsyncState state = new ShkafInputsTableImportAsyncState();
			AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(state);
			IAsyncResult ar = new ExecuteDelegate2(Execute).BeginInvoke(importOptions, czgConfig, asyncOp, null /*callback*/, state);
			return ar;
		}

		/// <summary>
		/// Функция выполняющая(запускающая) загрузку сигналов с FC ассинхронно.
		/// </summary>
		/// <param name="importOptions">параметры загрузки</param>
		/// <param name="czgConfig">объект, который модифицируется при загрузке конфигурации</param>
		/// <returns>Объект, возвращаемый BeginInvoke корректно создаваемого делегата</returns>
		/// <remarks>
		/// Для корректной отправки обработчиков событий,
		/// перед использованием необходимо инициализировать AsyncOperationManager
		/// </remarks>
		public IAsyncResult ExecuteAsync(ImportOptionsFormBase importOptions, CzgConfigBase czgConfig)
		{
			// Only matching option and configuration pairs are accepted; mixed pairs throw
			// ArgumentException.
			if (importOptions is ImportShkafInputTableOptionsForm && czgConfig is CZGConfig)
			{
				return ExecuteAsync(((ImportShkafInputTableOptionsForm)importOptions), ((CZGConfig)czgConfig));
			}
			else if (importOptions is ImportOptionsForm2 && czgConfig is CzgConfig2)
			{
				return ExecuteAsync(((ImportOptionsForm2)importOptions), ((CzgConfig2)czgConfig));
			}
			else
				throw new ArgumentException(Resources.TypeArgumentsNotSupported);
		}
		#endregion
		#endregion
		#endregion
	}
}
