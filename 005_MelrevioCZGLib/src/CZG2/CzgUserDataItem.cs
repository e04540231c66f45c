/*
 * A single user data entry whose group, id, source and destination types, address and bilingual
 * name are stored in CZG parameters. Changing the group resets the id and sets both types to the
 * Num data type for a positive group, or to 0 otherwise. Change handlers on the group, id and
 * destination type fill each parameter's display string from the LZG user data tables or from the
 * owner's signal list. Validate returns the message of the first rule that fails, or null when all
 * rules pass.
 */
using System;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
	[Serializable]
	public class CzgUserDataItem : CZGObject<CzgUserData>
	{
		public LangStringParameter Name_Param { get; set; }		
		public string Name
		{
			get { return GetCzgParameterValue(Name_Param); }
			set
			{
				SetCzgParameterValue(Name_Param, value);
				OnNameChanged();
			}
		}
		public ICzgParameter<int> Group_Param { get; private set; }
		public int Group
		{
			get { return this.GetCzgParameterValue(Group_Param); }
			set
			{
				// Assigning the same group does nothing, so an unchanged group keeps its id and
				// types.
				if (Group == value)
					return;
				this.SetCzgParameterValue(Group_Param, value);
				// Ids are keyed per group by GetSignalsList, so an id from the old group is
				// dropped.
				Id = 0;
				SrcType = value > 0 ? LzgUserDataGroup.DataType.Num : 0;
				DstType = value > 0 ? LzgUserDataGroup.DataType.Num : 0;
			}
		}
        public LzgUserDataGroup LzgUserDataGroup
        {
            // Group and type numbers are one-based positions in the LZG tables, so group 3 reads
            // DataGroups[2].
            get { return Owner.Owner.LZGConfig.UserData.DataGroups[Group - 1]; }
        }
		public ICzgParameter<int> Id_Param { get; private set; }		
		public int Id
		{
			get { return this.GetCzgParameterValue(Id_Param); }
			set { this.SetCzgParameterValue(Id_Param, value); }
		}
		public ICzgParameter<int> SrcType_Param { get; private set; }		
		public int SrcType
		{
			get { return this.GetCzgParameterValue(SrcType_Param); }
			set { this.SetCzgParameterValue(SrcType_Param, value); }
		}
        public LzgUserDataType LzgSrcDataType
        {
            get { return Owner.Owner.LZGConfig.UserData.DataTypes[SrcType - 1]; }
        }
		public ICzgParameter<int> DstType_Param { get; private set; }		
		public int DstType
		{
			get { return this.GetCzgParameterValue(DstType_Param); }
			set { this.SetCzgParameterValue(DstType_Param, value); }
		}
        public LzgUserDataType LzgDstDataType
        {
            get { return Owner.Owner.LZGConfig.UserData.DataTypes[DstType - 1]; }
        }
		public ICzgParameter<int> Address_Param { get; private set; }		
		public int Address
		{
			get { return this.GetCzgParameterValue(Address_Param); }
			set { this.SetCzgParameterValue(Address_Param, value); }
		}

		public CzgUserDataItem(CzgUserData owner) : base(owner)
		{
			Name_Param = CreateLangStringParameter(string.Empty, string.Empty, string.Empty);
			Group_Param = this.CreateCzgParameter<int>();
            Group_Param.ChangedCZGParameterEvent += GetGroups;
			Id_Param = this.CreateCzgParameter<int>();
            Id_Param.ChangedCZGParameterEvent += GetId;
			SrcType_Param = this.CreateCzgParameter<int>();
			DstType_Param = this.CreateCzgParameter<int>();
            DstType_Param.ChangedCZGParameterEvent += GetDstType;
			Address_Param = this.CreateCzgParameter<int>();
		}

        public string Validate()
        {
            if (Group == 0) return Properties.Resources.CzgUserDataItem_Validate_1;
            // The id must be nonzero and must be one of the keys GetSignalsList offers for this
            // item's group.
            if (Id == 0 || Owner.GetSignalsList(this).All(s => s.Key != Id)) return Properties.Resources.CzgUserDataItem_Validate_2;
            if (DstType == 0) return Properties.Resources.CzgUserDataItem_Validate_3;
            if (Address == 0) return Properties.Resources.CzgUserDataItem_Validate_4;
            if (string.IsNullOrEmpty(Name)) return Properties.Resources.CzgUserDataItem_Validate_5;
            var block = Owner.GetLzgMemoryBlock();
            if (block == null) return Properties.Resources.CzgUserDataItem_Validate_8;
            // Both bounds are inclusive: a block at 0x1000 with size 0x100 accepts addresses
            // 0x1000 through 0x1100.
            if (Address < block.Address || Address > block.Address + block.Size)
                return string.Format(Properties.Resources.CzgUserDataItem_Validate_6, block.Address, block.Address + block.Size);
            // The address must differ from every other item's address, with this item itself
            // excluded from the comparison.
            if (Owner.DataItems.Except(new []{this}).Any(s => s.Address == Address)) return Properties.Resources.CzgUserDataItem_Validate_7;
            return null;
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + Name;
        }

	    void GetGroups(object sender, EventArgs e)
        {
	        var parameter = sender as CZGParameter<int>;
            if (parameter == null) return;
            // The group name is looked up by Num rather than by position, and is blank when no
            // group matches.
            var group = Owner.Owner.LZGConfig.UserData.DataGroups.FirstOrDefault(a => a.Num == parameter.Value);
            parameter.ValueString = group?.Name ?? string.Empty;
        }

        void GetId(object sender, EventArgs e)
        {
            var parameter = sender as CZGParameter<int>;
	        if (parameter == null || parameter.Value <= 0)
	            return;
	        // The value is used as a one-based position in the signal list, not matched against
	        // keys: value 2 shows the second entry's text, and values past the end leave the
	        // display string unchanged.
	        var groups = Owner.GetSignalsList(this);
	        int index = parameter.Value - 1;
	        if (index >= groups.Count)
	            return;
	        parameter.ValueString = groups[index].Value;
        }

	    void GetDstType(object sender, EventArgs e)
        {
	        var parameter = sender as CZGParameter<int>;
            if (parameter == null) return;
            var dataType = Owner.Owner.LZGConfig.UserData.DataTypes.FirstOrDefault(a => a.Num.Equals(parameter.Value));
            // An unknown destination type is shown as its number, formatted in the invariant
            // culture.
            parameter.ValueString = dataType == null ? parameter.Value.ToString(CultureInfo.InvariantCulture) : dataType.Name;
        }

        public void Clear()
        {
            // Group, types and address are kept, so the item stays in place with no signal.
            Id = 0;
            Name_Param.ClearName();
        }
	}
}
