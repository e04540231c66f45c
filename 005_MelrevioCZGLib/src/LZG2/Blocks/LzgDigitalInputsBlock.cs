/*
 * Defines the digital circuit block base shared by the input, output and indication blocks, and
 * loads binary input modules with their named groups. LzgDigitalBlock holds the circuit count that
 * compatibility checks compare, and its generic subclass exposes the owner as a specific list
 * type. LzgDigitalInputsBlocksList fills each input block from numbered element parameters.
 * LoadModuleBinaryInputGroup separately reads group names into ModuleBinaryInputGroup.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
	[Serializable]
	public abstract class LzgDigitalBlock : LzgBlock2
	{
		public int CircuitsCount { get; set; }

		/// <summary>
		/// A match needs the base check to pass, the other block to be a digital block (the as-cast
		/// yields null otherwise) and both circuit counts to be equal.
		/// </summary>
		public override bool CompatibleWith( LzgBlock2 lzgBlock )
		{
			var dib = lzgBlock as LzgDigitalBlock;

			return base.CompatibleWith( lzgBlock )
				&& dib != null
				&& dib.CircuitsCount == CircuitsCount;
		}

		protected LzgDigitalBlock( LzgBlockType2 blockType )
			: base( blockType )
		{
		}
	}

	[Serializable]
	public abstract class LzgDigitalBlock< TOwner > : LzgDigitalBlock where TOwner : LzgObject
	{
		/// <summary>
		/// Hides the base Owner with a typed view; the getter casts, so an owner of another type
		/// throws InvalidCastException on read.
		/// </summary>
		public new TOwner Owner
		{
			get { return ( TOwner ) base.Owner; }
			set { base.Owner = value; }
		}

		protected LzgDigitalBlock( LzgBlockType2 lzgBlockType )
			: base( lzgBlockType )
		{
		}
	}

	[Serializable]
	public class LzgDigitalInputsBlocksList : LzgBlockListBase< LzgDigitalInputsBlock >
	{
		#region Params

		public List< LzgModuleBinaryInputGroup > ModuleBinaryInputGroup = new List<LzgModuleBinaryInputGroup>();
		#endregion

		#region .ctor

		public LzgDigitalInputsBlocksList( LzgConfig2 owner )
			: base( owner, LzgBlockType2.Module_BinaryInput )
		{
		}

		#endregion

		protected override void LoadBlock( IETALElementReader elementReader, LzgDigitalInputsBlock block )
		{
			base.LoadBlock( elementReader, block );

			LoadBlockName( elementReader, block, 0, 7 );
			// The input count is stored as the shared CircuitsCount, so it is what CompatibleWith
			// compares.
			block.InputsCount = elementReader.Parameter( 1 ).AsInt( 0 );
			block.ProgrammedInputSupport = elementReader.Parameter( 13 ).AsBool( false );

            // Position 13 is read twice: once as the flag above and once as a number cast to
            // ProgrammableDigitalInputType, 0 when missing.
            var programmableType = elementReader.ParameterAsInt( 13, 0);
            block.ProgrammableDigitalInputsType = (ProgrammableDigitalInputType)programmableType;
            block.Module_BinaryInputGroup = elementReader.ParameterAsInt( 2 );
		}

		/// <summary>
		/// Each element of the Module_BinaryInputGroup component becomes one group whose Id is its
		/// 0-based position there. A missing name or help text becomes an empty string, and the
		/// list is appended to, not cleared.
		/// </summary>
		internal void LoadModuleBinaryInputGroup( IETALReader lzgReader )
		{
			string componentName = "Module_BinaryInputGroup";
			int count = lzgReader.GetElementsCount( componentName );

			for ( int i = 0 ; i < count ; i++ )
			{
				var name = lzgReader.ReadElementParameterAsString( componentName, i, 0, string.Empty );
				var helpMessage = lzgReader.ReadElementParameterAsString( componentName, i, 1, string.Empty );

				ModuleBinaryInputGroup.Add( new LzgModuleBinaryInputGroup( new LZGLangStringParameter( name, helpMessage, string.Empty), i ) );
			}
		}
	}

	[Serializable]
	public class LzgDigitalInputsBlock : LzgDigitalBlock< LzgDigitalInputsBlocksList >
	{
		/// <summary> Доп. входы (Является ли модуль модулем программируемых дискретных входов) </summary>
		public bool ProgrammedInputSupport { get; internal set; }

        public ProgrammableDigitalInputType ProgrammableDigitalInputsType { get; internal set; }

		/// <summary> Количество дискретных входов. </summary>
		public int InputsCount
		{
			get { return CircuitsCount; }
			set { CircuitsCount = value; }
		}
		
		public int Module_BinaryInputGroup { get; internal set; }

		#region .ctor

		public LzgDigitalInputsBlock()
			: base( LzgBlockType2.Module_BinaryInput )
		{
		}

		#endregion
	}

    [Serializable]
    public class LzgModuleBinaryInputGroup
    {
        public readonly LZGLangStringParameter Name;
        public readonly int Id;

        public LzgModuleBinaryInputGroup() { }
        /// <summary>
        /// Id is the group's element position as assigned by LoadModuleBinaryInputGroup.
        /// </summary>
        public LzgModuleBinaryInputGroup( LZGLangStringParameter name, int id )
        {
            Name = name;
            Id = id;
        }
    }
}
