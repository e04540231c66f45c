using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Blocks
{
	[Serializable]
	public class LzgDigitalOutputsBlocksList : LzgBlockListBase< LzgDigitalOutputsBlock >
	{
		#region .ctor

		public LzgDigitalOutputsBlocksList( LzgConfig2 owner )
			: base( owner, LzgBlockType2.Module_BinaryOutput )
		{
		}

		#endregion
        public List<LzgModuleBinaryOutputGroup> ModuleBinaryOutputGroups = new List<LzgModuleBinaryOutputGroup>();

        protected override void LoadBlock( IETALElementReader elementReader, LzgDigitalOutputsBlock block )
		{
			base.LoadBlock( elementReader, block );

			LoadBlockName( elementReader, block, 0, 7 );
			block.OutputsCount = elementReader.ParameterAsInt( 1 );
			// Example: an older file with 8 outputs gets (1 << 8) - 1 = 255, all eight low bits
			// set. In a newer file "0x0F" parses as 15, and the missing-value default "0x0" gives
			// 0.
			block.RelayMask = Owner.LZGVersion >= "4.0.1.0"
								  ? Convert.ToInt32( elementReader.ParameterAsString( 2, "0x0" ), 16 )
								  : ( 1 << block.OutputsCount ) - 1;
            block.Module_BinaryOutputGroup = elementReader.ParameterAsInt(2);
        }

        /// <summary>
        /// Ids are 0-based element positions, and a missing name or help text becomes an empty
        /// string. Each call appends to the existing list.
        /// </summary>
        internal void LoadModuleBinaryOutputGroup( IETALReader lzgReader )
        {
            string componentName = "Module_BinaryOutputGroup";
            int count = lzgReader.GetElementsCount( componentName );

            for ( int i = 0; i < count; i++ )
            {
                var name = lzgReader.ReadElementParameterAsString( componentName, i, 0, string.Empty );
                var helpMessage = lzgReader.ReadElementParameterAsString( componentName, i, 1, string.Empty );

                ModuleBinaryOutputGroups.Add(new LzgModuleBinaryOutputGroup(new LZGLangStringParameter(name, helpMessage, string.Empty), i));
            }
        }
    }

	[Serializable]
	public class LzgDigitalOutputsBlock : LzgDigitalBlock< LzgDigitalOutputsBlocksList >
	{
		/// <summary> Количество дискретных выходов. </summary>
		public int OutputsCount
		{
			// OutputsCount is an alias of CircuitsCount, so compatibility checks compare output
			// counts.
			get { return CircuitsCount; }
			set { CircuitsCount = value; }
		}

		public int RelayMask { get; internal set; }
		public int Module_BinaryOutputGroup { get; internal set; }

        #region .ctor

        public LzgDigitalOutputsBlock()
			: base( LzgBlockType2.Module_BinaryOutput )
		{
		}

		#endregion
	}

    [Serializable]
    public class LzgModuleBinaryOutputGroup
    {
        public readonly LZGLangStringParameter Name;
        public readonly int Id;

        public LzgModuleBinaryOutputGroup() { }
        public LzgModuleBinaryOutputGroup( LZGLangStringParameter name, int id )
        {
            Name = name;
            Id = id;
        }
    }
}
