/*
 * Represents one diagnostic state signal tied to a block. The name, block index and logic flag are
 * kept in CZG parameters, and the block and label are plain properties. Its list calls Update on a
 * block rename to swap in the new block name. Changing UseInLogic notifies the owning list.
 */
#region Using Directives

using System;
using System.Globalization;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Registrator;

#endregion

namespace Melrevio.CZGLib.CZG2.Blocks
{
	[Serializable]
	public class CzgBlockStateDiagSignal : CZGElement<CzgBlockStateDiagSignalList>, IBlockStateSignal
	{
		public ICzgParameter<bool> UseInLogic_Param { get; private set; }

		public CZGParameter<int> BlockIndex_Param { get; private set; }

		public CzgBlock2 BlockType { get; set; }

		public String Label { get; set; }

		public bool UseInLogic
		{
			get { return this.GetCzgParameterValue(UseInLogic_Param); }
			set
			{
				this.SetCzgParameterValue(UseInLogic_Param, value);
				if (Owner != null)
					Owner.OnBlockStateDiagSignalChanged(this);
			}
		}

		public LangStringParameter Name_Param { get; set; }

		public override String Name
		{
			get { return GetCzgParameterValue(Name_Param); }
			set { SetCzgParameterValue(Name_Param, value); }
		}

		public Int32 BlockIndex
		{
			get { return this.GetCzgParameterValue(BlockIndex_Param); }
			set { this.SetCzgParameterValue(BlockIndex_Param, value); }
		}

		/// <summary>
		/// Replaces everything up to and including the first underscore with the block name, so
		/// "M1_Overload" becomes "M2_Overload" for block "M2". An empty signal becomes "M2_".
		/// Unlike the external state version, this method does not check for null or empty input.
		/// </summary>
		public static string GetSignalName(CzgBlock2 block, string signal)
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}_{1}",
				block.Name, signal.Substring(signal.IndexOf("_", StringComparison.CurrentCulture) + 1));
		}

		/// <summary>
		/// The name is the block name and the diagnostic name joined by an underscore, for example
		/// "M1" and "Overload" give "M1_Overload".
		/// </summary>
		public CzgBlockStateDiagSignal(LzgDiagErrorsNamesParameters signal, CzgBlock2 block, string label)
		{
			Name_Param = CreateLangStringParameter();
			BlockIndex_Param = this.CreateCzgParameter(block.Index);
			SetCzgParameterValue(Name_Param, String.Format("{0}_{1}", block.Name, signal.Name));
			UseInLogic_Param = this.CreateCzgParameter(true);
			Label = label;
			BlockType = block;
            AcceptChanges();
		}

		/// <summary>
		/// Used by the load algorithm. Label stays null and BlockType stays unset until loading.
		/// </summary>
		public CzgBlockStateDiagSignal()
		{
			Name_Param = CreateLangStringParameter();
			BlockIndex_Param = this.CreateCzgParameter(0);
			UseInLogic_Param = this.CreateCzgParameter(true);
            AcceptChanges();
		}

		/// <summary>
		/// BlockType must already be set.
		/// </summary>
		public void Update()
		{
			Name = GetSignalName(BlockType, Name);
		}
	}
}
