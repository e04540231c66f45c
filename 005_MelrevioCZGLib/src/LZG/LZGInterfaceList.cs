/*
 * Describes the device's communication interfaces, loaded from the "Interface" section, where each
 * record supplies only a name. The kind flags come either from the interface's position in the
 * owning list (COM1, COM2 and USB are positions 0, 1 and 2) or from substrings of its name, and
 * the list's shortcut properties pick the first match.
 */
using System;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.LZG
{
	[Serializable]
	public class LZGInterface : LzgElement
	{
		public const string EthernetName = "Ethernet";
		public const string GSMEthernetName = "GSM";

		public bool IsCom1
		{
			// Index is the position the owning list reports for this object.
			get => Index == 0;
		}

		public bool IsCom2
		{
			get => Index == 1;
		}

		public bool IsUsb
		{
			get => Index == 2;
		}

		public bool IsRS
		{
			// Name is read for the current UI culture; Load stores the same text in every
			// language, so for loaded interfaces the result does not depend on culture.
			get => Name.StartsWith("RS");
		}

		/// <summary>
		/// Load never sets TypeBlock, so it stays 0 on loaded interfaces unless it is assigned
		/// later.
		/// </summary>
		public bool IsWaveFaultInterface => TypeBlock == 21;

		public bool IsService
        {
			get => Name.Contains("service");
        }

		public bool IsEthernet
		{
			get => Name.Contains(EthernetName);
		}

		public int TypeBlock;
		public bool IsIpAvailable = true;
		public bool IsNetWorkMode;
		public int SyncTimeMode;
	}

	[Serializable]
	public class LZGInterfaceList : LzgElementListComponent<LZGInterface>
	{
		public const string _ComponentName = "Interface";

		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		public LZGInterface Com1
		{
			get { return this.FirstOrDefault(item => item.IsCom1); }
		}

		public LZGInterface Com2
		{
			get { return this.FirstOrDefault(item => item.IsCom2); }
		}

		public LZGInterface Usb
		{
			// SingleOrDefault throws InvalidOperationException if more than one item reports
			// position 2.
			get { return this.SingleOrDefault(item => item.IsUsb); }
		}

		public LZGInterface Ethernet
		{
			get { return this.FirstOrDefault(item => item.IsEthernet); }
		}

		public LZGInterfaceList(LZGConfig owner)
			:
			base(owner)
		{
		}

		internal void Load(IETALReader lzgLoader)
		{
			int elementsCount = lzgLoader.GetElementsCount(ComponentName);
			for (int ilzgFuncInfo = 0; ilzgFuncInfo < elementsCount; ilzgFuncInfo++)
			{
				string strILzgFunction = string.Format(CultureInfo.InvariantCulture, "{0}", ilzgFuncInfo + 1);
				string name = lzgLoader.ReadElementParameterAsString(ComponentName, strILzgFunction, 0, string.Empty);
				// A fresh name parameter with the same text in all three languages replaces the
				// default empty one. Owner is set here and again by Add.
				Add(new LZGInterface { Owner = this, Name_Param = new LZGLangStringParameter("", "", "") { En = name, Ru = name, Es = name } });
			}
		}
	}
}
