using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Commands
{
	/// <summary>
	/// Базовый класс для наборов: "Команды + состояния формы" 
	/// </summary>
	public abstract class CzgCommandSuiteBase
	{
		#region Свойства

		/// <summary>
		/// Конфигурация, с которой работают команды из набора
		/// </summary>
		public CzgConfig2 CzgConfig { get; set; }

		#endregion

		#region Служебные методы

		/// <summary>
		/// Фабричный метод создания команды
		/// </summary>
		/// <param name="commandName">Название команды</param>
		/// <param name="executeAction">Делегат на обработчик события выполнения команды</param>
		/// <returns>Созданная команда</returns>
		protected static ICzgCommand CreateCommand(string commandName, Action executeAction)
		{
			// Derived suites receive commands only as ICzgCommand, so the concrete CzgCommand type
			// is chosen here alone; name and action are passed through unchecked, so any null
			// handling is left to CzgCommand.
			return new CzgCommand(commandName, executeAction);
		}
		#endregion
	}
}
