/*
 * Represents one registrator log: a three-language name plus lists of trigger settings and
 * measurement settings, each held in a parameter object and registered as a child entity. The
 * constructor gives the log a default name whose number is the first one not yet used by any log
 * in the configuration's list.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Melrevio.CZGLib.CZG2.MeasurementLogger
{
	public class RegistratorLog : CZGElement<RegistratorLogList>
	{
		#region Constants

		public const int MaxNameLength = 80;

		#endregion

		#region Variables

		/// <summary>
		/// Содержит ссылку на текущий объект конфигурации.
		/// </summary>
		private readonly CzgConfig2 _config;

		#endregion

		#region Properties

		#region Name

		/// <summary>
		/// Указывает имя регистратора.
		/// </summary>
		public string Name
		{
			get => GetCzgParameterValue(Name_Param);
			set => SetCzgParameterValue(Name_Param, value);
		}

		/// <summary>
		/// Holds the Ru, En and Es texts; the Name property reads and writes it through the
		/// parameter helpers.
		/// </summary>
		public LangStringParameter Name_Param;

		#endregion
		#region TriggerList

		/// <summary>
		/// Содержит список настроек триггеров регистратора.
		/// </summary>
		public ICzgParameter<TriggerSettingList> TriggerSettingList_Param { get; set; }

		public TriggerSettingList TriggerSettingList
        {
            get => GetCzgParameterValue(TriggerSettingList_Param);
            set => SetCzgParameterValue(TriggerSettingList_Param, value);
        }
		#endregion
		#region MeasurementList

		/// <summary>
		/// Содержит список настроек измерений регистратора.
		/// </summary>
		public ICzgParameter<MeasurementSettingList> MeasurementSettingList_Param { get; set; }

		public MeasurementSettingList MeasurementSettingList
        {
            get => GetCzgParameterValue(MeasurementSettingList_Param);
            set => SetCzgParameterValue(MeasurementSettingList_Param, value);
        }
		#endregion

		#endregion

		#region Constructors
		public RegistratorLog(CzgConfig2 config)
		{
			// _config must be set before CreateNames runs, because the unused-number search reads
			// the configuration's log list.
			_config = config ?? throw new ArgumentNullException("config");
			Name_Param = CreateNames("Журнал №", "Journal №", "Journal №");

			// Each list is wrapped in a parameter first and then registered through the property,
			// which reads it back through that parameter.
			TriggerSettingList_Param = CreateCzgParameter(new TriggerSettingList(config));
			RegisterChildEntity(TriggerSettingList);

			MeasurementSettingList_Param = CreateCzgParameter(new MeasurementSettingList(config));
			RegisterChildEntity(MeasurementSettingList);
		}

		#endregion

		#region Methods
		LangStringParameter CreateNames(string ru = "", string en = "", string es = "")
		{
			var index = GetUnusedIndex(ru, en, es);
			// The same number is appended to all three base texts so the languages stay in step;
			// for example, number 2 gives "Journal №2" for both En and Es.
			var names = new LangStringParameter($"{ru}{index}", $"{en}{index}", $"{es}{index}") { Owner = this };
			RegisterChildEntity(names);
			return names;
		}

		int GetUnusedIndex(string ru, string en, string es)
		{
			string defaultName;
			// Only the exact culture names "en" and "es" select those texts. Any other name,
			// including region-specific ones, uses the Russian base text.
			switch (Thread.CurrentThread.CurrentUICulture.Name)
			{
				case "en": defaultName = en; break;
				case "es": defaultName = es; break;
				default: defaultName = ru; break;
			}

			// Counts up from 1 until no log in the configuration has that name; for example, with
			// suffixes 1 and 2 taken it returns 3. Only the text for the current UI culture is
			// compared.
			var index = 1;
			var newName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", defaultName, index);
			while (_config.RegistratorLogList.FirstOrDefault(x => x.Name == newName) != null)
				newName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", defaultName, ++index);

			return index;
		}
		#endregion
	}
}
