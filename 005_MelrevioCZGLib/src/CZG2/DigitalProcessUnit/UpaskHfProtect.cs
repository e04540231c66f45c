/*
 * Stores the HF protection settings, each in a parameter object created in the constructor and
 * read or written through GetCzgParameterValue and SetCzgParameterValue. Three defaults come from
 * the owner's LZG limits list. Persistence is split between two sets of algorithms. Protection
 * type, line delay and manipulation type go through the protect params algorithms. The warning
 * level, manipulation time and warning signal go through the signalization algorithms.
 */
using Melrevio.CZGLib.CZG;
using System.Globalization;
using System;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	[Serializable]
	public class UpaskHfProtect : CzgComponent2
	{
		public override string ComponentName { get { return "DigitalProcessUnit_ProtectParams"; } }

		public UpaskHfProtect(CzgConfig2 owner)
							: base(owner)
		{
			// Each limit's DefaultValue is parsed with int.Parse in the current culture. Text that
			// is not an integer makes int.Parse throw a FormatException, and the constructor
			// fails.
			var limits = owner.LZGConfig.LimitsList;
			ProtectType_Param = CreateCzgParameter(0);

			ManipulationType_Param = CreateCzgParameter(0);
			// This limit default applies to a newly created component; when loading, the protect
			// params load algorithm passes its own default of 18 for this position.
			LineDelay_Param = CreateCzgParameter(int.Parse(limits.LineDelayLimit.DefaultValue, CultureInfo.CurrentCulture));
			SecureSignStockWarningLevel_Param = CreateCzgParameter(int.Parse(limits.ProtectSecureSignStockWarningLevelLimit.DefaultValue, CultureInfo.CurrentCulture));
			TimeManipulation_Param = CreateCzgParameter(int.Parse(limits.TimeManipulationLimit.DefaultValue, CultureInfo.CurrentCulture));
			ProtectSignalWarning_Param = CreateCzgParameter(false);
		}
		#region Свойства

		public ICzgParameter<int> ProtectType_Param { get; private set; }
		/// <summary>
		/// Тип защиты
		/// </summary>
		public int ProtectType
		{
			get { return GetCzgParameterValue(ProtectType_Param); }
			set { SetCzgParameterValue(ProtectType_Param, value); }
		}

		public ICzgParameter<int> LineDelay_Param { get; private set; }
		/// <summary>
		/// Время торможения
		/// </summary>
		public int LineDelay
		{
			get { return GetCzgParameterValue(LineDelay_Param); }
			set { SetCzgParameterValue(LineDelay_Param, value); }
		}

		public ICzgParameter<int> ManipulationType_Param { get; private set; }
		/// <summary>
		/// Противодействие манипулированию
		/// </summary>
		public int ManipulationType
		{
			get { return GetCzgParameterValue(ManipulationType_Param); }
			set { SetCzgParameterValue(ManipulationType_Param, value); }
		}

		public ICzgParameter<int> SecureSignStockWarningLevel_Param { get; private set; }
		/// <summary>
		/// Время предупреждения о запасе секретного сигнала
		/// </summary>
		public int SecureSignStockWarningLevel
		{
			get { return GetCzgParameterValue(SecureSignStockWarningLevel_Param); }
			set { SetCzgParameterValue(SecureSignStockWarningLevel_Param, value); }
		}

		public ICzgParameter<int> TimeManipulation_Param { get; private set; }
		/// <summary>
		/// Время срабатывания защиты от манипулирования
		/// </summary>
		public int TimeManipulation
		{
			get { return GetCzgParameterValue(TimeManipulation_Param); }
			set { SetCzgParameterValue(TimeManipulation_Param, value); }
		}

		public ICzgParameter<bool> ProtectSignalWarning_Param { get; private set; }
		/// <summary>
		/// Сигнал предупреждения о запасе секретного сигнала
		/// </summary>
		public bool ProtectSignalWarning
		{
			get { return GetCzgParameterValue(ProtectSignalWarning_Param); }
			set { SetCzgParameterValue(ProtectSignalWarning_Param, value); }
		}
		#endregion
	}
}
