/*
 * Holds one bay of a ControlModeSource as CZG parameters: logical-device name and instance,
 * description, lockey type and value, and the linked LogicalDevice. Each parameter is read and
 * written through the base-class GetCzgParameterValue/SetCzgParameterValue helpers. Assigning an
 * ElectronicKey as Lockey ties that key to the bay: the previous key is released and the new one
 * is relabelled from the bay's Description. Index is looked up from the owner on every read.
 */
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectronicKeys;

namespace Melrevio.CZGLib.CZG2
{
	public class CzgBay : CZGObject<ControlModeSource>
	{
		#region CZGParameters

		private CZGParameter<string> ldName_Param;
		private CZGParameter<string> ldInst_Param;
		private CZGParameter<string> description_Param;
		private CZGParameter<ObjectTypesEnum> lockeyType_Param;
		private CZGParameter<object> lockey_Param;
		private CZGParameter<LogicalDevice> logicalDevice_Param;
		#endregion

		public CzgBay(ControlModeSource owner) : base(owner)
		{
			ldName_Param = CreateCzgParameter<string>();
			ldInst_Param = CreateCzgParameter<string>();
			description_Param = CreateCzgParameter<string>();
			lockeyType_Param = CreateCzgParameter<ObjectTypesEnum>(default(ObjectTypesEnum));
			lockey_Param = CreateCzgParameter<object>();
			logicalDevice_Param = CreateCzgParameter<LogicalDevice>();
		}

		public string LdName
		{
			get { return GetCzgParameterValue(ldName_Param); }
			set { SetCzgParameterValue(ldName_Param, value); }
		}

		public string LdInst
		{
			get { return GetCzgParameterValue(ldInst_Param); }
			set { SetCzgParameterValue(ldInst_Param, value); }
		}

		public string Description
		{
			get { return GetCzgParameterValue(description_Param); }
			set { SetCzgParameterValue(description_Param, value); }
		}

		public ObjectTypesEnum LockeyType
		{
			get { return GetCzgParameterValue(lockeyType_Param); }
			set { SetCzgParameterValue(lockeyType_Param, value); }
		}

		public object Lockey
		{
			get
			{
				return GetCzgParameterValue(lockey_Param);
			}

			set
			{
				// Lockey is typed object, so == compares references: assigning the same key
				// instance again is a no-op and neither hook runs.
				if (Lockey == value) return;
				// The old key is released before the new value is stored, so its signal is
				// re-enabled and its texts emptied before the replacement takes over.
				if (Lockey is ElectronicKey oldKey)
					OnUnsetKeyLockey(oldKey);
				SetCzgParameterValue(lockey_Param, value);
				if (Lockey is ElectronicKey newKey)
					OnSetKeyLockey(newKey);
			}
		}

		public LogicalDevice LogicalDevice
		{
			get { return GetCzgParameterValue(logicalDevice_Param); }
			set { SetCzgParameterValue(logicalDevice_Param, value); }
		}

		/// <summary>
		/// ApIndex, LogicalDeviceIndex and LockeyIndex are plain auto-properties kept outside the
		/// CZG parameter set.
		/// </summary>
		public int ApIndex { get; set; }

		public int LogicalDeviceIndex { get; set; }

		public int LockeyIndex { get; set; }

		public int Index => Owner.IndexOf(this);

		public void OnUnsetKeyLockey(ElectronicKey key)
		{
			key.EnableSignalEckLcd();
			key.Name = key.DescActive = key.DescPassive = string.Empty;
		}

		public void OnSetKeyLockey(ElectronicKey key)
		{
			key.DisableSignalEckLcd();
			// Name is copied once, at assignment; the Description setter does not refresh it.
			key.Name = Description;
			key.DescActive = Properties.Resources.ControlModeSource_ECU1ReservedDescActive;
			key.DescPassive = Properties.Resources.ControlModeSource_ECU1ReservedDescPassive;
		}
	}
}
