/*
 * Writes a CZGSoft component to an ETAL document in the section names and numbered positions that
 * CZGSoftLoadAlgorithm reads back. Block and circuit references are written as 1-based numbers
 * with 0 for none, and bit masks and debug addresses as 0x-prefixed hexadecimal text. Only COM2,
 * the oscillograph time format and the oscillograph extras depend on the version; every other
 * section is written whatever the version. The language goes through the virtual
 * SaveCzgConfigLanguage.
 */
using System.Globalization;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    internal class CZGSoftSaveAlgorithm : CzgComponentSaveAlgorithm<CZGSoft>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGSoft czgComponent)
        {
            CZGSoft czgSoft = czgComponent;
            var czgVer = czgSoft.Owner.CzgVersion;
            // Parameters go through the document-level writer. componentName is the section name
            // taken from the section writer, and the code addresses the component both by it and
            // by czgSoft.ComponentName.
            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            czgSaver.SetElementKeyAlignment(czgComponent.ComponentName, ETALParameterAlignment.Left);

            string serialSectionName = "Serial";
            czgSaver.NewComponentPart(czgSoft.ComponentName, serialSectionName);
            // Position 0 of Serial is always 0 and is not read back; COM1's speed follows at
            // position 1 and the terminal address at position 2.
            czgSaver.WriteElementParameter(czgSoft.ComponentName, serialSectionName, 0, 0);
            czgSaver.WriteElementParameter(czgSoft.ComponentName, serialSectionName,
                                           1, czgSoft.GetComPort(COMPortIndex.COM1).Speed);
            czgSaver.WriteElementParameter(czgSoft.ComponentName, serialSectionName, 2, czgSoft.TerminalAddress);

            if (czgVer >= "4.0.1.1") 
            {
                czgSaver.WriteElementParameter(czgSoft.ComponentName, serialSectionName, 3, 1);
                czgSaver.WriteElementParameter(czgSoft.ComponentName, serialSectionName,
                                           4, czgSoft.GetComPort(COMPortIndex.COM2).Speed);
            }

            string countWaitModbusSectionName = "CountWaitModbus";
            // Both ports' Modbus delays are written for every version.
            czgSaver.NewComponentPart(componentName, countWaitModbusSectionName);
            czgSaver.WriteElementParameter(componentName, countWaitModbusSectionName,0, czgSoft.GetComPort(COMPortIndex.COM1).ModbusDelay);
            czgSaver.WriteElementParameter(componentName, countWaitModbusSectionName, 1, czgSoft.GetComPort(COMPortIndex.COM2).ModbusDelay);

            string blockDebugSectionName = "BlokDebug";
            czgSaver.NewComponentPart(componentName, blockDebugSectionName);

            // A null block becomes -1 and is written as 0, and a block whose Index is 2 is written
            // as 3; the loader subtracts 1 again.
            int blockWithDebugDataIndex = (czgSoft.MeasuringOrganBlockEight.Block != null)
                                              ? czgSoft.MeasuringOrganBlockEight.Block.Index
                                              : -1;
            czgSaver.WriteElementParameter(componentName, blockDebugSectionName,0, blockWithDebugDataIndex + 1);

            int circuitEight0WithDebugData = czgSoft.MeasuringOrganBlockEight.EightIndex;
            // EightIndex is shifted the same way, so -1 is written as 0.
            czgSaver.WriteElementParameter(componentName, blockDebugSectionName, 1, circuitEight0WithDebugData + 1);

            string debugParamsSectionName = "Bit_Err";
            czgSaver.NewComponentPart(componentName, debugParamsSectionName);

            int errorBitBlockIndex = (czgSoft.ErrorBit.Block != null) ? czgSoft.ErrorBit.Block.Index : -1;
            czgSaver.WriteElementParameter(componentName, debugParamsSectionName, 0, errorBitBlockIndex + 1);
            // X8 pads the mask to eight uppercase hex digits under the invariant culture, so 260
            // is written as "0x00000104".
            czgSaver.WriteElementParameter(componentName, debugParamsSectionName, 1, string.Format(CultureInfo.InvariantCulture,
                "0x{0:X8}", czgSoft.ErrorBit.CircuitSetMask));

            string bitSrabSectionName = "Bit_Srab";
            czgSaver.NewComponentPart(componentName, bitSrabSectionName);

            int srabBitBlockIndex = (czgSoft.SrabBits.Block != null) ? czgSoft.SrabBits.Block.Index : -1;
            czgSaver.WriteElementParameter(componentName, bitSrabSectionName, 0, srabBitBlockIndex + 1);
            czgSaver.WriteElementParameter(componentName, bitSrabSectionName, 1, string.Format(CultureInfo.InvariantCulture,
                "0x{0:X8}", czgSoft.SrabBits.CircuitSetMask));


            // The test relay section is written for every version.
            string bitTestReleName = "Bit_TestRele";
            czgSaver.NewComponentPart(componentName, bitTestReleName);

            int testRelayBitBlockIndex = (czgSoft.TestRelayBit.Block != null) ? czgSoft.TestRelayBit.Block.Index : -1;
            czgSaver.WriteElementParameter(componentName, bitTestReleName, 0, testRelayBitBlockIndex + 1);
            czgSaver.WriteElementParameter(componentName, bitTestReleName, 1, string.Format(CultureInfo.InvariantCulture,
                "0x{0:X8}", czgSoft.TestRelayBit.CircuitSetMask));

            CZGOscillographParameters osciloParams = czgSoft.OscillographParameters;
            var oscillSectionName = "TimeOscill";
            czgSaver.NewComponentPart(czgSoft.ComponentName, oscillSectionName);
            if (czgSoft.Owner.Versions.GetVersion(Version.CZGVersionType.CZG) >= "3.3.0.3")
            {
                czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, 0, osciloParams.OscillographyTime);
                czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, 1, osciloParams.PreModeOscillographyTime);
            }
            else
            {
                int timeOscill = System.Convert.ToInt32(czgSoft.OscillographParameters.OscillographyTime
                                                        * czgSoft.Owner.WorkingFrequency.Frequency);
                int timePreOscill = System.Convert.ToInt32(czgSoft.OscillographParameters.PreModeOscillographyTime
                                                           * czgSoft.Owner.WorkingFrequency.Frequency);
                
                czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, 0, timeOscill);
                czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, 1, timePreOscill);
            }

            // The oscillograph extras are written only from 4.0.0.0. They are the maximum count at
            // position 2, the debug flag at 3, and the 1-based start index at 4, with a literal
            // "r" in its place before 4.0.0.1. Another "r" follows at 5, then the write-address
            // count at 6 and the addresses from 7.
            if (czgVer >= "4.0.0.0")
            {
                czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, 2, osciloParams.MaxOscillogramCount);
                czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, 3, osciloParams.DebugData);
                if (czgVer >= "4.0.0.1")
                    czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, 4, osciloParams.OscillographyStartIMOSIndex + 1);
                else
                    czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, 4, "r");
                czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, 5, "r");
                czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, 6, osciloParams.OscillogramWritingDebugAddressList.Count);
                for (int i = 0; i < osciloParams.OscillogramWritingDebugAddressList.Count; i++)
                {
                    // X4 pads to at least four hex digits and keeps longer values whole, so 0x1A
                    // is written as "0x001A" and 0x12345 as "0x12345".
                    string currentAddressAsString = "0x" + osciloParams.OscillogramWritingDebugAddressList[i].ToString("X4", CultureInfo.InvariantCulture);
                    czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, 7 + i, currentAddressAsString);
                }

                // The read list starts right after the write list: with two write addresses its
                // count goes to position 9 and its addresses from 10, the layout the loader
                // expects.
                int countOfDubugAddress = 7 + osciloParams.OscillogramWritingDebugAddressList.Count;
                czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, countOfDubugAddress, 
                                                                     osciloParams.OscillogramReadingDebugAddressList.Count);
                for (int i = 0; i < osciloParams.OscillogramReadingDebugAddressList.Count; i++)
                {
                    string currentAddressAsString = "0x" + osciloParams.OscillogramReadingDebugAddressList[i].ToString("X4", CultureInfo.InvariantCulture);
                    czgSaver.WriteElementParameter(czgSoft.ComponentName, oscillSectionName, countOfDubugAddress + 1 + i, currentAddressAsString);
                }
            }


            czgSaver.NewComponentPart(czgSoft.ComponentName, "EnableOverWriteOsc");
            czgSaver.WriteElementParameter(czgSoft.ComponentName, "EnableOverWriteOsc", 0, osciloParams.OscillogrammOverwriteEnable);

            czgSaver.NewComponentPart(czgSoft.ComponentName, "MaskaReady");
            // X2 writes the byte as two hex digits, so 1 becomes "0x01".
            czgSaver.WriteElementParameter(czgSoft.ComponentName, "MaskaReady", 0,
                                           string.Format(CultureInfo.InvariantCulture, "0x{0:X2}", czgSoft.ReadyServiceSignalBitMaskInReceptBlock));


            // Sinchronize
            string componentSectionName = componentWriter.SectionName;

            // componentSectionName holds the same SectionName as componentName; the time
            // correction is written for every version.
            string sinchTimeCorrectionName = "SinchTimeCorrection";
            czgSaver.NewComponentPart(componentSectionName, sinchTimeCorrectionName);
            czgSaver.WriteElementParameter(componentSectionName, sinchTimeCorrectionName, 0, czgSoft.SoftwareSynchronization.TimeCorrection);


            string sinchPpsSectionName = "PPS_Sinch";
            czgSaver.NewComponentPart(componentSectionName, sinchPpsSectionName);

            var sync = czgSoft.HardwareSynchronization;
            var receptCircuit0 = sync.SyncSignalSourceReceptCircuit;
            // The PPS source is stored as its position among the block list's recept circuits plus
            // 1, with 0 when no circuit is set.
            int ppsSyncSrc = receptCircuit0 != null ? czgSoft.Owner.BlockList.IndexOfReceptCircuit(receptCircuit0) : -1;
            czgSaver.WriteElementParameter(componentSectionName, sinchPpsSectionName, 0, ppsSyncSrc + 1);

            // The edge is written as the enum's underlying integer, which the loader casts back.
            int edgeSyncSignal = (int)sync.FixSyncSignalEdge;
            czgSaver.WriteElementParameter(componentSectionName, sinchPpsSectionName, 1, edgeSyncSignal);

            int timeDelay = sync.TimeDelay;
            czgSaver.WriteElementParameter(componentSectionName, sinchPpsSectionName, 2, timeDelay);

            int adjustValue = sync.Calibration;
            czgSaver.WriteElementParameter(componentSectionName, sinchPpsSectionName, 3, adjustValue);

            bool sinchron = sync.SyncEnable;
            czgSaver.WriteElementParameter(componentSectionName, sinchPpsSectionName, 4, sinchron);

            // RemoteReset
            string remoteResetEnable = "RemoteReset";
            czgSaver.NewComponentPart(componentSectionName, remoteResetEnable);
            czgSaver.WriteElementParameter(componentSectionName, remoteResetEnable, 0, czgSoft.RemoteResetFromASUEnable);

            // Language
            czgSaver.NewComponentPart(componentSectionName, "Language");
            // The Language part is opened before the virtual call, so an override only has to
            // write the parameter into it.
            SaveCzgConfigLanguage(czgSaver, componentSectionName, "Language", czgComponent.Owner);
        }

        /// <summary>
        /// Maps ConfigLanguage to "ru", "en" or "es"; any other value falls back to "ru", which the
        /// loader reads as Russian.
        /// </summary>
        protected virtual void SaveCzgConfigLanguage(IETALWriter etalSaver, string componentName, string elementKey, CzgConfigBase czgConfig)
        {
            string strLangKey;
            switch (czgConfig.ConfigLanguage)
            {
            case CzgConfigLanguage.Russian:
                strLangKey = "ru";
                break;

            case CzgConfigLanguage.English:
                strLangKey = "en";
                break;

            case CzgConfigLanguage.Spanish:
                strLangKey = "es";
                break;

            default:
                strLangKey = "ru";
                break;
            }

            etalSaver.WriteElementParameter(componentName, elementKey, 0, strLangKey);
        }
    }
}
