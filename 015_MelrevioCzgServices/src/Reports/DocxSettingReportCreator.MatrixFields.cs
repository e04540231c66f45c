/*
 * Builds the string grids for the matrix pages of a settings report, with each method yielding
 * rows lazily: header rows first, then one row per matrix input in _config.Matrix. Every input row
 * starts with the same seven cells: "I" plus the 1-based input index, the input name converted
 * from the terminal encoding, and "+" or " " flags for registration, oscillography, start, ASU
 * transfer and fixing. The three overloads differ only in the cells that follow. The first
 * summarises all indication and binary in/out blocks as hex codes for one matrix group. The other
 * two spell out single LEDs of one indication column, or single circuits of a digital outputs
 * block, as "+" marks. Nothing is read from the configuration until the caller enumerates the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.DocxGenerator;
using Syrotec.AltFXtension;

using Resources = Melrevio.CzgServices.Properties.Resources;
using Melrevio.CzgServices.Utils;

namespace Melrevio.CzgServices.Reports
{
    public partial class DocxSettingReportCreator : DocxCreator
    {
        /// <summary>
        /// Yields a summary table for one matrix group. When the configuration has no indication or
        /// binary in/out blocks, it yields nothing at all, not even a header.
        /// </summary>
        public IEnumerable< IEnumerable< string > > GetFieldsTable( int groupIndex )
        {
            // This is a deferred query, so it is re-evaluated by IsEmpty, by the header loop and
            // again for every input row. The block order it produces sets the column order, which
            // keeps the header captions and the data cells aligned.
            IEnumerable< CzgBlock2 > indicationBlocks = _config.BlockList.Where( b => b.LzgBlock.BlockType.In( LzgBlockType2.Module_Indication, LzgBlockType2.Module_BinaryInOut ) );
            if ( indicationBlocks.IsEmpty() )
                yield break;

            // The first header row only labels column groups and is shorter than the rows that
            // follow it.
            yield return
                new []
                {
                    Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MatrixInputs,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ASU,
                    Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MatrixInputs_hex_
                };

            // The second header row has seven fixed captions, then one caption per block column,
            // added in the same order as the data cells below.
            List< string > row1 = new List< string >
                     {
                         "N",
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_InputName1,
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Registrator,
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Oscilloscope,
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Start,
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Input,
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Fixation
                     };
            foreach ( CzgBlock2 block in indicationBlocks )
            {
                // An indication block gives one column per LED column, captioned "block
                // name.column name". A binary in/out block gives a single column.
                if ( block.BlockType == LzgBlockType2.Module_Indication )
                {
                    CzgIndicationBlock ledsBlock = ( CzgIndicationBlock ) block;
                    string ledName = block.Name_Param + ".";
                    for ( int i = 0; i < ledsBlock.LzgBlock.ColumnsCount; i++ )
                        row1.Add( ledName + ledsBlock.GetLedColumnName( i ) );
                }
                else
                    row1.Add( ( Resources.Melrevio_ARM_ReportStr31 + block.Name_Param.OldValue ).Trim() );
            }
            yield return row1;

            // One data row per matrix input, labelled I1, I2 and so on.
            for ( int i = 0; i < _config.Matrix.Count; i++ )
            {
                CzgImos2 imos = _config.Matrix[i].Imos;
                // Registration shows "+" only when RegistratorEvent exists and reports true,
                // because the null-conditional result is compared with true.
                List< string > row2 = new List< string >
                {
                    "I" + ( i + 1 ),
                    EncodingHelper.ConvertTerminalEncodingToUnicode( imos.Name, _config.Versions.CzgEncoding ),
                    imos.RegistratorEvent?.RegistrationState.GetRegistration() == true ? "+" : " ",
                    imos.Oscillography_Param.OldValue ? "+" : " ",
                    imos.OscillographyStart0to1_Param.OldValue ? "+" : " ",
                    imos.TransferingToAsu_Param.OldValue ? "+" : " ",
                    imos.FixingInAsu_Param.OldValue ? "+" : " "
                };
                foreach ( CzgBlock2 block in indicationBlocks )
                    switch ( block.BlockType )
                    {
                        case LzgBlockType2.Module_Indication:
                            CzgIndicationBlock ledsBlock = ( CzgIndicationBlock ) block;
                            CzgOutputBlockMatrixRowValues values = _config.Matrix[i].GetBlockMatrixValues( ledsBlock );
                            // Flattens this block's bits for the chosen group into a list in which
                            // the LEDs of all columns are laid end to end, column after column.
                            List< bool > leds = Enumerable.Range( 0, values.BitsCount ).Select( b => values[ groupIndex, b ] ).ToList();
                            for ( int columnIndex = 0; columnIndex < ledsBlock.LzgBlock.ColumnsCount; columnIndex++ )
                            {
                                int code = 0;
                                // Gives the position of this column's first LED in the flat list,
                                // which is the sum of LedsCount over the earlier columns. For
                                // example, with columns of 3 and 4 LEDs, column 1 starts at bit 3.
                                int ledsCount = ledsBlock.LzgBlock.Columns.Take( columnIndex ).Sum( c => c.LedsCount );
                                // Packs the column's LEDs into an int with LED k as bit k. With
                                // LEDs 0 and 2 lit, code is 5, printed as "0x00000005".
                                for ( int k = 0; k < ledsBlock.LzgBlock.Columns[ columnIndex ].LedsCount; k++ )
                                    code |= leds[ ledsCount + k ] ? 1 << k : 0;

                                row2.Add( "0x" + code.ToString( "X8" ) );
                            }
                            break;

                        case LzgBlockType2.Module_BinaryInOut:
                            CzgDigitalBlock relayBlock = ( CzgDigitalBlock ) block;
                            // A binary in/out block is read as one 16-bit word at bit offset 0 for
                            // the group and printed as four hex digits.
                            ushort formRegisterValue = _config.Matrix[i].GetBlockMatrixValues( relayBlock ).GetUInt16( 0, groupIndex );
                            row2.Add( "0x" + formRegisterValue.ToString( "X4" ) );
                            break;
                    }
                yield return row2;
            }
        }
        
        /// <summary>
        /// Builds a per-LED table for one column of an indication block in one matrix group. It
        /// yields nothing when the matrix has no inputs.
        /// </summary>
        public IEnumerable< IEnumerable< string > > GetFieldsTable( CzgIndicationBlock block, int matrixGroup, int columnIndex )
        {
            if ( _config.Matrix.IsEmpty() )
                yield break;

            // blockCount is the number of LEDs in the chosen column, and ledsCount is the
            // block-wide index of that column's first LED. The loops below walk indices ledsCount
            // through ledsCount + blockCount - 1.
            int blockCount = block.LzgBlock.Columns[ columnIndex ].LedsCount;
            int ledsCount = block.LzgBlock.Columns.Take( columnIndex ).Sum( c => c.LedsCount );
            List< string > row1 = new List< string >
            {
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MatrixInputs,
                string.Empty,
                string.Empty,
                string.Empty,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ASU
                                   };
            // LED captions are 1-based across the whole block, so the second column of a 3+4 block
            // is labelled 4 to 7.
            for ( int i = ledsCount; i < ledsCount + blockCount; row1.Add( ( i + 1 ).ToString() ), i++ )
                ;

            yield return row1;

            List< string > row2 = new List< string >
                     {
                         "N",
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_InputName,
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Registrator,
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Oscilloscope,
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Start,
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Input,
                         Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Fixation
                     };
            for ( int i = ledsCount; i < ledsCount + blockCount; i++ )
            {
                // An LED index past the block's circuit count gets a blank cell. Otherwise the
                // cell is "X" when signal setting change is off, and "S" or "R" by the fixing flag
                // when it is on.
                if ( i >= block.CircuitCount )
                    row2.Add( " " );
                else if ( block.Circuits[ i ].SignalSettingChangeEnabled_Param.OldValue )
                    row2.Add( block.Circuits[ i ].SignalFixing_Param.OldValue ? "S" : "R" );
                else
                    row2.Add( "X" );
            }
            yield return row2;

            for ( int i = 0; i < _config.Matrix.Count; i++ )
            {
                CzgImos2 imos = _config.Matrix[i].Imos;
                List< string > row = new List< string >
                {
                    string.Format( "I{0}", i + 1 ),
                    EncodingHelper.ConvertTerminalEncodingToUnicode( imos.Name, _config.Versions.CzgEncoding ),
                    imos.RegistratorEvent?.RegistrationState.GetRegistration() == true ? "+" : " ",
                    imos.Oscillography_Param.OldValue ? "+" : " ",
                    imos.OscillographyStart0to1_Param.OldValue ? "+" : " ",
                    imos.TransferingToAsu_Param.OldValue ? "+" : " ",
                    imos.FixingInAsu_Param.OldValue ? "+" : " "
                };
                // The block's matrix values for this input are unpacked the same way as in the
                // summary table, so leds[j] uses the same block-wide LED index.
                CzgOutputBlockMatrixRowValues values = _config.Matrix[i].GetBlockMatrixValues( block );
                List< bool > leds = Enumerable.Range( 0, values.BitsCount ).Select( b => values[ matrixGroup, b ] ).ToList();
                // Adds "+" for each lit LED of the chosen column, reading by block-wide index j.
                for ( int j = ledsCount; j < ledsCount + blockCount; row.Add( leds[ j ] ? "+" : " " ), j++ )
                    ;

                yield return row;
            }
        }
        
        /// <summary>
        /// Builds a per-circuit table for a digital outputs block in one matrix group, with
        /// circuits numbered 1 to CircuitCount. It yields nothing when the matrix has no inputs.
        /// </summary>
        public IEnumerable< IEnumerable< string > > GetFieldsTable( CzgDigitalOutputsBlock block, int matrixGroup )
        {
            if ( _config.Matrix.IsEmpty() )
                yield break;

            // The seven leading cells match the seven input captions in the rows below, so each
            // circuit number sits over its circuit's column.
            List< string > header = new List< string >
                {
                    Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MatrixInputs,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ASU,
                    string.Empty
                };
            for ( int i = 0; i < block.CircuitCount; header.Add( ( i + 1 ).ToString() ), i++ )
                ;

            yield return header;

            List< string > row1 = new List< string >
            {
                "N",
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_InputName,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Registrator,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Oscilloscope,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Start,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Input,
                Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Fixation
            };
            // One cell per circuit: "X" when signal setting change is off, otherwise "S" when
            // fixing is set and "R" when it is not.
            for ( int i = 0; i < block.CircuitCount; row1.Add( block.Circuits[ i ].SignalSettingChangeEnabled_Param.OldValue ? ( block.Circuits[ i ].SignalFixing_Param.OldValue ? "S" : "R" ) : "X" ), i++ )
                ;

            yield return row1;

            for ( int i = 0; i < _config.Matrix.Count; i++ )
            {
                CzgImos2 imos = _config.Matrix[i].Imos;
                List< string > row = new List< string >
                {
                    string.Format( "I{0}", i + 1 ),
                    EncodingHelper.ConvertTerminalEncodingToUnicode( imos.Name, _config.Versions.CzgEncoding ),
                    imos.RegistratorEvent?.RegistrationState.GetRegistration() == true ? "+" : " ",
                    imos.Oscillography_Param.OldValue ? "+" : " ",
                    imos.OscillographyStart0to1_Param.OldValue ? "+" : " ",
                    imos.TransferingToAsu_Param.OldValue ? "+" : " ",
                    imos.FixingInAsu_Param.OldValue ? "+" : " "
                };
                // Circuits at or beyond BitsCount get a blank cell, because the bound check runs
                // before the indexer is read.
                CzgOutputBlockMatrixRowValues values = _config.Matrix[i].GetBlockMatrixValues( block );
                // Bit j of the row is circuit j+1, so bits 0 and 2 mark circuits 1 and 3.
                for ( int j = 0; j < block.CircuitCount; row.Add( j < values.BitsCount && values[ matrixGroup, j ] ? "+" : " " ), j++ )
                    ;

                // Each row is handed out as soon as it is complete, so a consumer that stops early
                // skips the remaining inputs.
                yield return row;
            }
        }
    }
}
