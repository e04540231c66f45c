/*
 * Defines a virtual-chain block that owns a child list of input chains, and the input chain type
 * itself. Each input keeps its name, input type, limits and SI coefficient in parameters that its
 * constructor seeds with defaults. An input's Index, Number and GetPath come from the owning block
 * and its position in that block's Inputs list.
 */
using System;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	/// <summary>
	/// Блок виртуальной цепи
	/// </summary>
	[Serializable]
	public class CzgVirtualAnalogInputBlock : CzgBlock2<LzgVirtualAnalogInputBlock>
	{
		public CzgVirtualAnalogInputBlock(LzgVirtualAnalogInputBlock lzgBlock) : base(lzgBlock)
		{
			// Creates the Inputs list empty, assigns it and passes the same instance to
			// RegisterChildEntities in a single expression.
			this.RegisterChildEntities(this.Inputs = new CzgChildObjectList<CzgVirtualAnalogInput>(this));
		}

		public readonly CzgChildObjectList<CzgVirtualAnalogInput> Inputs;
	}

	/// <summary>
	/// Входная цепь
	/// </summary>
	[Serializable]
	public class CzgVirtualAnalogInput : CZGObject<CzgVirtualAnalogInputBlock>
	{
		public LangStringParameter Name_Param { get; set; }
		public ICzgParameter<ChainInputType> InputType_Param { get; private set; }
		public ICzgParameter<double> Max_Param { get; private set; }
		public ICzgParameter<double> Min_Param { get; private set; }
		public ICzgParameter<double> CoeffSi_Param { get; private set; }

		public String Name
		{
			get { return this.GetCzgParameterValue(this.Name_Param); }
			set
			{
				this.SetCzgParameterValue(this.Name_Param, value);
				// OnNameChanged runs after the new value is stored, so anything it triggers sees
				// the updated name.
				this.OnNameChanged();
			}
		}
		public Int32 Index
		{
			// Recomputed on every read from the owner's Inputs list, so it changes when earlier
			// inputs are removed.
			get { return this.Owner.Inputs.IndexOf(this); }
		}

		public CzgVirtualAnalogInputBlock Block
		{
			get { return this.Owner; }
		}
		public ChainInputType InputType
		{
			get { return this.GetCzgParameterValue(this.InputType_Param as ICzgParameter<ChainInputType>); }
			set { this.SetCzgParameterValue(this.InputType_Param as ICzgParameter<ChainInputType>, value); }
		}
		public Double Max
		{
			get { return this.GetCzgParameterValue(this.Max_Param); }
			set
			{
				this.SetCzgParameterValue(this.Max_Param, value);
				// Setting Max also sets Min to its negative, keeping the range symmetric: Max 50
				// gives Min -50. Because Min's setter is private, code outside this class can
				// change the range only through Max.
				this.Min = -value;
			}
		}
		public Double Min
		{
			get { return this.GetCzgParameterValue(this.Min_Param); }
			private set { this.SetCzgParameterValue(this.Min_Param, value); }
		}

		public Double CoeffSi
		{
			get { return this.GetCzgParameterValue(this.CoeffSi_Param); }
			set { this.SetCzgParameterValue(this.CoeffSi_Param, value); }
		}

		/// <summary>
		/// Номер канала в терминах проекта
		/// </summary>
		public Double Number { get { return this.Index + 1; } }

		public CzgVirtualAnalogInput(CzgVirtualAnalogInputBlock owner) : base(owner)
		{
			this.Name_Param = this.CreateLangStringParameter("", "", "", null);
			this.InputType_Param = this.CreateCzgParameter(ChainInputType.Voltage);
			// The defaults give the symmetric range -100 to 100, the same pair the Max setter
			// would produce for 100.
			this.Max_Param = this.CreateCzgParameter(100.0);
			this.Min_Param = this.CreateCzgParameter(-100.0);
			this.CoeffSi_Param = this.CreateCzgParameter(1.0);
			// Accepting changes here makes the seeded defaults the baseline rather than pending
			// edits.
			this.AcceptChanges();
		}

		public override String GetPath()
		{
			// Builds a path such as "Input1(V1-Virtual)" from this name, the block's LzgName and
			// its block type title.
			return this.Name + "(" + this.Block.LzgName + "-" + this.Block.LzgBlock.BlockTypeDescription.Title + ")";
		}
	}
}
