namespace Melrevio.CZGForms.Views
{
	/// <summary>
	/// Представление настроек УПАСК, которое модель представления просит обновиться.
	/// </summary>
	public interface IUPASKSettingsView : IView
	{
	}

	/// <summary>
	/// Представление управления электронными ключами.
	/// </summary>
	public interface IElectronicKeysControlView : IView
	{
	}

	/// <summary>
	/// Представление настроек расчётных измерений.
	/// </summary>
	public interface ICalculatedMeasuringSettingsView : IView
	{
	}
}
