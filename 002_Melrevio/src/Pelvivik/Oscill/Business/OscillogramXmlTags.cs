using System.Xml.Serialization;

namespace Pelvivik.Oscill.Business
{
	/// <summary>
	/// Идентификатор типа данных масштабирования.
	/// </summary>
	public enum DataScalingIdentifier
	{
		/// <summary>
		/// Первичные данные.
		/// </summary>
		Primary,

		/// <summary>
		/// Вторичные данные.
		/// </summary>
		Secondary
	}

	/// <summary>
	/// Element names used when writing and reading oscillogram XML; changing any value breaks files
	/// already stored under the old name.
	/// </summary>
	public static class OscillogramXmlTags
	{
		/// <summary>
		/// Root element of a stored oscillogram.
		/// </summary>
		public const string Oscillogram = "Oscillogram";
		public const string AnalogChannel = "AnalogChannel";
		public const string DiscreteChannel = "DiscreteChannel";
		/// <summary>
		/// Element holding the configuration section of the oscillogram.
		/// </summary>
		public const string Config = "Config";
	}
}
