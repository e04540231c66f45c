/*
 * Reads CPU module blocks from a configuration element and maps its numbered parameters onto
 * LzgCpuBlock properties. LoadBlock calls the base loader, then reads a run of parameters whose
 * positions shift with the interfaces mask in files older than 4.1.0.2. Later fields are read only
 * when the owning configuration's LZGVersion reaches the version each was compared against. The
 * DSP type is looked up in the owner's DspTypes list by index, so that list must be filled before
 * blocks load.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Blocks
{
	[Serializable]
	public class LzgCpuBlocksList : LzgBlockListBase< LzgCpuBlock >
	{
		#region .ctor

		public LzgCpuBlocksList( LzgConfig2 owner )
            : base( owner, LzgBlockType2.Module_CPU )
        {
        }

        #endregion

		/// <summary>
		/// Positions 5 through 13 and the name position move by the computed increment, while the
		/// version-gated reads at the end use fixed positions.
		/// </summary>
		protected override void LoadBlock( IETALElementReader elementReader, LzgCpuBlock block )
		{
			base.LoadBlock( elementReader, block );

            block.Description       = elementReader.Parameter( 1 ).AsString();
            // The mask is hex text; a missing parameter falls back to "0x0", which is 0.
            block.InterfacesMask    = Convert.ToInt32( elementReader.Parameter( 2 ).AsString( "0x0" ), 16 );
			var interfacesInHex = Owner.LZGVersion < "4.1.0.2" ? (int)Math.Round( Math.Log( block.InterfacesMask, 2 ) ) : 0;

            var increment			= interfacesInHex << 1;
			// The file stores the DSP type 1-based: 0 or a missing value gives -1 and leaves
			// DspType unset, and a positive value indexes the owner's DspTypes list.
			int dspTypeIndex		= elementReader.Parameter( 5 + increment ).AsInt( 0 ) - 1;

			if ( dspTypeIndex >= 0 )
			{
				block.DspType = Owner.DspTypes[ dspTypeIndex ];
			}

			LoadBlockName( elementReader, block, 0, 7 + increment );
			block.EthernetPortsCount			= elementReader.Parameter( 6  + increment ).AsInt( 0 );
			block.TemperatureSensorComPort		= elementReader.Parameter( 8  + increment ).AsInt( 6 );
			block.TemperatureSensorComPortIrq	= elementReader.Parameter( 9  + increment ).AsInt( 9 );
			// The base address is hex text that is trimmed before parsing; the default "0x10"
			// yields 16.
			block.TemperatureSensorComPortBaseAddr = Convert.ToInt32( elementReader.Parameter( 10 + increment ).AsString( "0x10" ).Trim(), 16 );
			block.HirshmannExists				= elementReader.Parameter( 11 + increment ).AsInt( 0 ) > 0;
			block.ControlBlockIndex				= elementReader.Parameter( 12 + increment ).AsInt( 0 );
			block.SyncBlockIndex				= elementReader.Parameter( 13 + increment ).AsInt( 0 );

            // Each version check is separate, so a newer file fills the fields of every earlier
            // threshold as well.
            if ( Owner.LZGVersion >= "4.1.0.5" )
            {
                block.HasProcTemperatureSensor = elementReader.Parameter( 15 ).AsBool( false );
            }
            
            if(Owner.LZGVersion >= "4.1.0.6")
            {
                block.IsSupportedInCurrentVersion = elementReader.Parameter(18).AsString();
            }

			if ( Owner.LZGVersion >= "4.1.0.7" )
            {
				block.SyncSourceMask = elementReader.Parameter( 14 ).AsInt( 0 );
                // Stored 1-based like the DSP type, so a missing value gives -1.
                block.CpuSVBlockIndex = elementReader.Parameter( 17 ).AsInt( 0 ) - 1;
            }

            if ( Owner.LZGVersion >= "4.1.1.1" )
            {
                block.HirshmannExists2 = elementReader.Parameter( 19 ).AsInt( 0 ) > 0;
            }

            if (Owner.LZGVersion >= "4.1.1.2")
            {
                block.BlockIndicationIndex = elementReader.Parameter(9).AsInt(0);
            }
        }
	}

	[Serializable]
	public class LzgCpuBlock : LzgBlock2
	{
        public string Description { get; set; } //параметр 1
        public int InterfacesMask { get; set; }
		/// <summary> DSP тип. </summary>
		public LzgDspType DspType { get; set; }
		public int EthernetPortsCount { get; set; }

		/// <summary> Номер COM-порта термодатчика. </summary>
		public int TemperatureSensorComPort { get; set; }

		/// <summary> Номер прерывания термодатчика. </summary>
		public int TemperatureSensorComPortIrq { get; set; }

		/// <summary> Номер базового адреса термодатчика. </summary>
		public int TemperatureSensorComPortBaseAddr { get; set; }

		/// <summary> Признак наличия наличия на том же плату Hirschmann. </summary>
		public bool HirshmannExists { get; set; }

		public bool HirshmannExists2 { get; set; }

		/// <summary> Номер блока управления. </summary>
		public int ControlBlockIndex { get; set; }

		/// <summary> Номер блока синхронизации. </summary>
		public int SyncBlockIndex { get; set; }

		/// <summary> Признак наличия на плате встроенного датчика температуры. </summary>
		public bool HasProcTemperatureSensor { get; set; }

        /// <summary> Number of the CPU_SV block </summary>
        public int CpuSVBlockIndex { get; set; }
		public string IsSupportedInCurrentVersion { get; set; }
		public int SyncSourceMask { get; set; }

        /// <summary>
        /// Номер экранного блока
        /// </summary>
        public int BlockIndicationIndex { get; set; }

        #region .ctor

        public LzgCpuBlock()
            : base( LzgBlockType2.Module_CPU )
        {
        }

        #endregion
	}
}
