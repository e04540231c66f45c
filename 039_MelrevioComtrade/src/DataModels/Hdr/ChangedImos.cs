/*
 * Describes one change of a discrete signal at a given timestamp as display text. The constructor
 * fills read-only text properties from the signal's equipment setting and the optional imos2
 * object. The two string methods join those properties into either a long underscore-separated
 * form or a short "name (state - date)" form. GetSignalTypeName turns the configured signal type
 * into a localized resource string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Comtrade;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Hdr;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.Comtrade.Properties;

namespace Melrevio.Comtrade.DataModels.Hdr
{
	public class ChangedImos
	{
		public ChangedImos(Timestamp date, EquipmentImosSetting imosSetting, CzgImos2 imos2, bool currentState)
		{
			Date = date;
			// When imos2 is null, Name stays null. Otherwise OscillographyControlSignalName takes
			// priority, and imos2.Name is used only when that field is null or empty.
			if (imos2 != null)
				Name = string.IsNullOrEmpty(imos2.OscillographyControlSignalName) ? imos2.Name : imos2.OscillographyControlSignalName;
			Type = GetSignalTypeName(imosSetting);
			// Encodes the transition direction: a true current state gives "0/1", meaning the
			// signal went from 0 to 1, and false gives "1/0".
			State = currentState ? "0/1" : "1/0";

			// Without a setting, NormalState defaults to "0", and the type name falls back to the
			// not-selected text.
			if (imosSetting != null)
			{
				NormalState = imosSetting.NormalState ? "1" : "0";
			}
			else
				NormalState = "0";
		}

		public Timestamp Date { get; }
		public string Name { get; }
		public string Type { get; }
		public string State { get; }
		public string NormalState { get; }

		public override string ToString()
		{
			// A null Name is written as empty text by string.Format, so the underscore separators
			// stay in place.
			return string.Format("{0}_{1}_{2}_{3}_{4}", Date.ToShortString(), Name, Type, State, NormalState);
		}

		public string ToShortString()
		{
			return string.Format("{0} ({1} - {2})", Name, State, Date.ToShortString());
		}

		private string GetSignalTypeName(EquipmentImosSetting imosSetting)
		{
			if (imosSetting == null)
				return Resources.EnumSignalTypeName_NotSelected;

			// Test maps to an Hdr-specific resource rather than a generic one.
			switch (imosSetting.SignalType)
			{
					case SignalType.StartReturn:
						return Resources.EnumSignalTypeName_StartReturn;

					case SignalType.TrigerReturn:
						return Resources.EnumSignalTypeName_TriggerReturn;

					case SignalType.AddedRemoved:
						return Resources.EnumSignalTypeName_AddedRemoved;

					case SignalType.OnOff:
						return Resources.EnumSignalTypeName_OnOff;

					case SignalType.ManualStart:
						return Resources.EnumSignalTypeName_ManualStart;

					case SignalType.NotSelected:
						return Resources.EnumSignalTypeName_NotSelected;

					case SignalType.Test:
						return Resources.EnumSignalTypeName_Hdr_Test;

					case SignalType.Blocking:
						return Resources.EnumSignalTypeName_Blocking;

					case SignalType.SelfDiagnosis:
						return Resources.EnumSignalTypeName_SelfDiagnosis;
					case SignalType.Fault:
						return Resources.EnumSignalTypeName_Fault;

					case SignalType.Failure:
						return Resources.EnumSignalTypeName_Failure;

					case SignalType.Warning:
						return Resources.EnumSignalTypeName_Warning;

					case SignalType.AllowedBlocked:
						return Resources.EnumSignalTypeName_AllowedBlocked;
			}

			// Any SignalType value not listed above yields an empty string instead of an
			// exception.
			return string.Empty;
		}
	}
}
