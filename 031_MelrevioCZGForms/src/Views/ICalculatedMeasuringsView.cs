using Melrevio.CZGLib.CZG2;


namespace Melrevio.CZGForms.Views
{
	/// <summary>
	/// Интерфейс для CalculatedMeasureingsView
	/// </summary>
	public interface ICalculatedMeasuringsView : IView
	{
		#region Методы

		/// <summary>
		/// Обновление представления расчетного измерения
		/// </summary>
		/// <param name="index">Индекс</param>
		void RequestUpdateCalculatedMeasuringView(int index);

		#endregion
	}
}
