/*
 * Describes one IEC 104 command in a config: a localized name, an address, a control model, a
 * command group and a switch control, each held in a CZG parameter. When no name is supplied, the
 * constructor numbers one after the existing names in the config's command list.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
	public class CzgIec104Command : CZGElement<CzgIec104CommandList>
	{
		private readonly CzgConfig2 _config;
		/// <summary>
		/// Not cached: each read asks the config's command list for this command's index.
		/// </summary>
		public int IndexInGroup => _config.Iec104CommandList.GetIndexByGroup(this);

		public const int MaxCommandNameLength = 60;
		public readonly bool IsReadOnly;

		public LangStringParameter Name_Param;
		public string Name
		{
			get { return GetCzgParameterValue(Name_Param); }
			set { SetCzgParameterValue(Name_Param, value); }
		}
		public CZGParameter<int> Address_Param;
		public int Address
		{
			get { return GetCzgParameterValue(Address_Param); }
			set { SetCzgParameterValue(Address_Param, value); }
		}
		public CZGParameter<LzgCtlModelBase> CtlModel_Param;
		public LzgCtlModelBase CtlModel
		{
			get { return GetCzgParameterValue(CtlModel_Param); }
			set { SetCzgParameterValue(CtlModel_Param, value); }
		}
		public readonly CZGParameter<Iec104CommandGroup> Group_Param;
		public Iec104CommandGroup Group
		{
			get => GetCzgParameterValue(Group_Param);
			set => SetCzgParameterValue(Group_Param, value);
		}
		public ICzgParameter<CzgSwitchControl> SwitchControl_Param;
		public CzgSwitchControl SwitchControl
		{
			get => GetCzgParameterValue(SwitchControl_Param);
			set => SetCzgParameterValue(SwitchControl_Param, value);
		}

		public CzgIec104Command(CzgConfig2 config, Iec104CommandGroup groupType, 
			LzgCtlModelBase ctlModel, bool isReadOnly = false, LangStringParameter name = null)
		{
			// Must come before the name is built, since GetUnusedIndex searches the config's
			// command list.
			_config = config ?? throw new ArgumentNullException(nameof(_config));
			IsReadOnly = isReadOnly;
			Name_Param = name ?? CreateNames("Команда №", "Command #", "Command #");

			Address_Param = this.CreateCzgParameter<int>();
			CtlModel_Param = this.CreateCzgParameter(ctlModel);
			// After each change, keeps the parameter's string form equal to the new model's Name.
			CtlModel_Param.ChangedCZGParameterEvent += (sender, args) =>
			{
				if (sender is CZGParameter<LzgCtlModelBase> senderAsCZGParameter)
					senderAsCZGParameter.ValueString = senderAsCZGParameter.Value.Name;
			};
			Group_Param = this.CreateCzgParameter(groupType);
			SwitchControl_Param = this.CreateCzgParameter<CzgSwitchControl>();
		}

		/// <summary>
		/// Appends the same number to all three prefixes, then owns and registers the result; with
		/// index 3 the English text becomes "Command #3".
		/// </summary>
		private LangStringParameter CreateNames(string ru = "", string en = "", string es = "")
		{
			var index = GetUnusedIndex(ru, en, es);

			var names = new LangStringParameter(
				string.Format("{0}{1}", ru, index),
				string.Format("{0}{1}", en, index),
				string.Format("{0}{1}", es, index), null) { Owner = this };
			RegisterChildEntity(names);
			return names;
		}

		/// <summary>
		/// Only the exact culture names "en" and "es" select their own prefix; any other culture,
		/// such as "en-US", uses the first. Counts up from 1 to the first unused name: with
		/// "Command #1" and "Command #2" taken, it returns 3.
		/// </summary>
		private int GetUnusedIndex(string ru, string en, string es)
		{
			string s;
			switch (Thread.CurrentThread.CurrentUICulture.Name)
			{
				case "en":
					s = en;
					break;
				case "es":
					s = es;
					break;
				default:
					s = ru;
					break;
			}
			int index = 1;
			var newName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", s, index);
			while (_config.Iec104CommandList.FirstOrDefault(x => x.Name == newName) != null)
				newName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", s, ++index);
			return index;
		}
	}
}
