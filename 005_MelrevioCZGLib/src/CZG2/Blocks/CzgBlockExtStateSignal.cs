/*
 * Represents one external-state signal tied to a block. It keeps its name, its block index and its
 * use-in-logic flag in CZG parameters, and keeps the linked block, label and visibility as plain
 * properties. When a block is renamed, the owning list calls Update, which rebuilds the name from
 * the new block name. Changing UseInLogic notifies the owning list.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    #region Using Directives

    using System;
    using System.Globalization;

    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.LZG2.Blocks;

    #endregion

    [Serializable]
    public class CzgBlockExtStateSignal : CZGElement<CzgBlockExtStateSignalList>, IBlockStateSignal
    {
        #region Constructors and Destructors

        /// <summary>
        /// Builds the name from the block name and the error message, for example block "M1" and
        /// message "Fault" give "M1_Fault". An empty message gives an empty name. AcceptChanges
        /// runs after every parameter is set.
        /// </summary>
        public CzgBlockExtStateSignal(LzgBlockErrorCode signal, CzgBlock2 block, string label, bool visible = true)
        {
            Name_Param = CreateLangStringParameter();
            BlockIndex_Param = this.CreateCzgParameter(block.Index);
            SetCzgParameterValue(Name_Param, !string.IsNullOrEmpty(signal.Message) ? string.Concat(block.Name, '_', signal.Message) : string.Empty);
            UseInLogic_Param = this.CreateCzgParameter(true);
            Visible = visible;
            Label = label;
            BlockType = block;
            AcceptChanges();
        }

        /// <summary>
        /// Used by the load algorithm. BlockType, Label and Visible stay unset until the element
        /// data is read.
        /// </summary>
        public CzgBlockExtStateSignal()
        {
            Name_Param = CreateLangStringParameter();
            BlockIndex_Param = this.CreateCzgParameter(0);
            UseInLogic_Param = this.CreateCzgParameter(true);
            AcceptChanges();
        }

        #endregion

        #region Public Properties

        public ICzgParameter<bool> UseInLogic_Param { get; private set; }

        /// <summary>
        /// Set from block.Index only by the first constructor. The save algorithm writes
        /// BlockType.Index rather than this value.
        /// </summary>
        public CZGParameter<int> BlockIndex_Param { get; private set; }

        public CzgBlock2 BlockType { get; set; }

        public String Label { get; set; }

        public bool Visible { get; set; }

        public bool UseInLogic
        {
            get { return this.GetCzgParameterValue(UseInLogic_Param); }
            set
            {
                // The owner is told only after the value is stored, and only once the signal
                // belongs to a list.
                this.SetCzgParameterValue(UseInLogic_Param, value);
                if (Owner != null)
                    Owner.OnBlockExtStateSignalChanged(this);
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

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Keeps the text after the first underscore and puts the block name in front of it. For
        /// example, block "M2" with signal "M1_Fault" gives "M2_Fault", and "Fault" with no
        /// underscore gives "M2_Fault" as well. A null or empty signal gives an empty string, and
        /// block.Name is not read in that case.
        /// </summary>
        public static string GetSignalName(CzgBlock2 block, string signal)
        {
            return !string.IsNullOrEmpty(signal)
                ? string.Format(CultureInfo.CurrentCulture, "{0}_{1}", block.Name, signal.Substring(signal.IndexOf("_", StringComparison.CurrentCulture) + 1))
                : string.Empty;
        }

        /// <summary>
        /// BlockType must be set whenever Name is not empty.
        /// </summary>
        public void Update()
        {
            Name = GetSignalName(BlockType, Name);
        }

        #endregion
    }
}
