/*
 * Describes an indication (LED) module and loads it from numbered element parameters.
 * LzgIndicationBlocksList.LoadBlock reads the display and scheme geometry and the interface flags.
 * It builds the LED columns either by splitting the circuit count into equal columns or from an
 * explicit per-column list. Later parameter positions move with a stored increment and with the
 * length of that list. Operational key names and column names come from the owning configuration's
 * lists by 1-based keys, so those lists must be loaded before the blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LZG2.Blocks
{
	[Serializable]
	public partial class LzgIndicationBlock : LzgDigitalBlock
	{
		/// <summary>
		/// Derived from Columns, which stays empty until LoadBlock fills it.
		/// </summary>
		public int ColumnsCount { get { return Columns.Count; } }

		public LzgIndicationBlockColumns Columns = new LzgIndicationBlockColumns();

		public int DisplayWidth { get; set; }
		public int DisplayHeight { get; set; }
		public int SchemeOffsetX { get; set; }
		public int SchemeOffsetY { get; set; }
		public int SchemeWidth { get; set; }
		public int SchemeHeight { get; set; }
		/// <summary>
		/// A new tuple is built from the two offset properties on each read.
		/// </summary>
		public Tuple< int, int > SchemeOffset { get { return Tuple.Create( SchemeOffsetX, SchemeOffsetY ); } }
		public bool HasEthernet { get; set; }
		public bool HasUSB { get; set; }
		public int OperationalKey { get; set; }
        public int ModuleIndicationBindingKey { get; set; }
		public bool MultiPageMnemo { get; set; }
		public int KeyOfIndicationColumnNames { get; set; }
		public List<LZGLangStringParameter> NamesColumns { get; set; }
        public List<LZGLangStringParameter> OperationalKeysNames { get; set; }

        public bool IsHorizontal
		{
			get { return DisplayWidth > DisplayHeight; }
		}

        public bool IsServiceFlagExists { get; set; }

        #region .ctor

		public LzgIndicationBlock()
			: base( LzgBlockType2.Module_Indication )
		{
		}

		#endregion
	}

	[Serializable]
	public class LzgIndicationBlockColumns : LzgObjectList< LzgIndicationBlockColumn, LzgIndicationBlock >
	{
		/// <summary>
		/// Sets the column's owner to this collection before adding it.
		/// </summary>
		public void AddColumn( LzgIndicationBlockColumn column )
		{
			column.Owner = this;
			Add( column );
		}
	}

	[Serializable]
	public class LzgIndicationBlockColumn : LzgObject< LzgIndicationBlockColumns >
	{
		public string ColumnName { get; private set; }
		public int LedsCount { get; private set; }

		public LzgIndicationBlockColumn( int ledsCount, string name )
		{
            ColumnName = name;
			LedsCount = ledsCount;
		}
	}

	[Serializable]
	public class LzgIndicationBlocksList : LzgBlockListBase< LzgIndicationBlock >
    {
        #region .ctor

        public LzgIndicationBlocksList( LzgConfig2 owner )
			: base( owner, LzgBlockType2.Module_Indication )
		{
        }

		#endregion

		protected override void LoadBlock( IETALElementReader elementReader, LzgIndicationBlock block )
		{
			base.LoadBlock( elementReader, block );

			LoadBlockName( elementReader, block, 0, 7 );
			block.CircuitsCount = elementReader.Parameter( 1 ).AsInt( 0 );

			// Missing values default to 240 wide by 320 high.
			block.DisplayWidth = elementReader.Parameter( 10 ).AsInt( 240 );
			block.DisplayHeight = elementReader.Parameter( 11 ).AsInt( 320 );

			// Parameter 12 holds four comma-separated numbers: X offset, Y offset, width and
			// height. An empty value or "r" falls back to 0,40,240,280, and fewer than four items
			// makes the indexing below throw.
			string[] offsets = String.IsNullOrEmpty( elementReader.Parameter( 12 ).AsString() ) || elementReader.Parameter( 12 ).AsString() == "r"
								   ? "0,40,240,280".Split( ',' )
								   : elementReader.Parameter( 12 ).AsString().Split( ',' );

			block.SchemeOffsetX = Convert.ToInt32( offsets[ 0 ] );
			block.SchemeOffsetY = Convert.ToInt32( offsets[ 1 ] );
			block.SchemeWidth = Convert.ToInt32( offsets[ 2 ] );
			block.SchemeHeight = Convert.ToInt32( offsets[ 3 ] );

			// 0 means USB only, 1 Ethernet only and 2 both; any other value sets neither flag.
			var hasInterfaces = elementReader.Parameter( 6 ).AsInt( 0 );
			block.HasEthernet = hasInterfaces == 1 || hasInterfaces == 2;
			block.HasUSB = hasInterfaces == 0 || hasInterfaces == 2;

			int increment = elementReader.Parameter( 14 ).AsInt( 0 );

            // The default is 32 LEDs per column. Example: 70 circuits give 70/32 = 2 full columns
            // A and B of 32 each, and the remainder of 6 becomes column C.
            int columnLedsCount = elementReader.Parameter( 5 ).AsInt( 32 );
            char cname = 'A';
			if ( columnLedsCount > 0 )
			{
                int colCount = block.CircuitsCount/columnLedsCount;
                // The lambda captures cname, so each column it adds takes the next letter.
                colCount.Times( () => block.Columns.AddColumn( new LzgIndicationBlockColumn( columnLedsCount,((char)(cname++)).ToString()) ) );

                if ( block.CircuitsCount % columnLedsCount > 0 )
                {
                    block.Columns.AddColumn(new LzgIndicationBlockColumn(block.CircuitsCount % columnLedsCount, ((char)(cname++)).ToString()));
                }
			}
			else
			{
			    // With no fixed LED count per column, position 15+increment holds the column count
			    // and the positions after it hold each column's LED count.
			    int columnsCountParamComponent = 15 + increment;
			    int columnsCount = elementReader.Parameter( columnsCountParamComponent ).AsInt( 0 );

                for ( int i = 0; i < columnsCount; i++ )
                {
                    int ledsCount = elementReader.Parameter( columnsCountParamComponent + 1 + i ).AsInt( 0 );
                    block.Columns.AddColumn( new LzgIndicationBlockColumn( ledsCount, ((char)(cname++)).ToString()) );
                }
			}
			//параметры под этим номером были смещены в новой версии (после введения дополнительных параметров)
			var offset = elementReader.Parameter( 15 + increment ).AsInt( 0 );
			// The value at 15+increment is reused as the length of the column list, so the key
			// sits right after that list. Example: with increment 0 and 3 columns, the LED counts
			// sit at 16–18, the operational key at 19, the multipage flag at 20, the column-names
			// key at 21 and the service flag or binding key at 24.
			int operationalKey = elementReader.Parameter( 15 + increment + 1 + offset ).AsInt( 0 );
			block.OperationalKey = operationalKey;
            var lzgConfig = (Owner);

            block.MultiPageMnemo = lzgConfig.LZGVersion >= "4.1.0.3"
                                       ? elementReader.Parameter( 15 + increment + 1 + offset + 1 ).AsBool( false )
                                       : block.DisplayWidth > block.DisplayHeight;

            if(lzgConfig.LZGVersion >= "4.1.0.8")
            {
                // OperationalKey is 1-based; 0 or a key beyond OperationalKeysList leaves
                // OperationalKeysNames unset.
                if(operationalKey != 0 && operationalKey - 1 < lzgConfig.OperationalKeysList.Count)
                {
                    var keyOperational = lzgConfig.OperationalKeysList[operationalKey - 1];
                    // NamesKeys picks the name list. Only names whose first index in that list is
                    // below the key's Count are taken, which gives the first Count names. An
                    // unrecognised NamesKeys or an empty list leaves the names unset.
                    if(keyOperational.NamesKeys.Equals("OperationalKeysNames") && lzgConfig.OperationalKeysNamesList.Any())
                        block.OperationalKeysNames = lzgConfig.OperationalKeysNamesList.Where( a => lzgConfig.OperationalKeysNamesList.IndexOf(a) < keyOperational.Count).Select(s => s.NameKey).ToList();
                    else if(keyOperational.NamesKeys.Equals("OperationalKeysNamesSepam2000") && lzgConfig.OperationalKeysNamesSepam2000List.Any())
                        block.OperationalKeysNames = lzgConfig.OperationalKeysNamesSepam2000List.Where(a => lzgConfig.OperationalKeysNamesSepam2000List.IndexOf(a) < keyOperational.Count).Select(s => s.NameKey).ToList();
                }
            }

            if ( lzgConfig.LZGVersion == "4.1.1.1" )
            {
                block.IsServiceFlagExists = elementReader.ParameterAsBool( 15 + increment + 1 + offset + 5 );
            }
            if (lzgConfig.LZGVersion>="4.1.1.2"&&lzgConfig.LZGVersion<"5.0.0.0"||lzgConfig.LZGVersion>"5.0.0.3")
            {
                block.ModuleIndicationBindingKey = elementReader.ParameterAsInt(15 + increment + 1 + offset + 5);
            }

			block.KeyOfIndicationColumnNames = elementReader.Parameter( 15 + increment + 1 + offset + 2 ).AsInt( 0 );
            // KeyOfIndicationColumnNames is 1-based into IndicationColumnNamesList. A value of 0
            // or less, or one past the end, returns early and leaves NamesColumns unset.
            if (block.KeyOfIndicationColumnNames <= 0 || block.KeyOfIndicationColumnNames-1 >= lzgConfig.IndicationColumnNamesList.Count) return;
		    block.NamesColumns = lzgConfig.IndicationColumnNamesList[block.KeyOfIndicationColumnNames - 1].NamesColumns;
		}

	}
}
