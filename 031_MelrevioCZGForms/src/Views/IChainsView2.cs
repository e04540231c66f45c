using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGForms.Views
{
	/// <summary>
	/// Интерфейс для ChainView
	/// </summary>
	public interface IChainsView2 : IView
	{
		#region Методы

		/// <summary>
		/// Обновление параметров цепи. 
		/// </summary>
		void RequestUpdateCurrentChainPhaseParametersView();

		/// <summary>
		/// Обновление имен фаз цепи.
		/// </summary>
		void RequestUpdateChainPhaseItemsTitles();

		/// <summary>
		/// Отображение текущей выбранной цепи.
		/// </summary>
		void UpdateChainPhaseItemsSelection();

		#endregion
	}
}
