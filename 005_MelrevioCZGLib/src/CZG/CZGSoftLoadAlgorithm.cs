/*
 * Reads a CZGSoft component's settings from an ETAL document, using fixed section names and
 * numbered positions. These cover serial speeds, Modbus delays, debug and oscillograph block
 * references and bit masks, oscillograph timing and debug address lists, the ready mask,
 * synchronization, remote reset and language. Many sections are read only when the configuration's
 * CzgVersion reaches a threshold, so for older files those properties keep the values they already
 * had. Block references are stored as 1-based numbers and resolved against Owner.BlockList, which
 * is why DefineComponentsRequiredForLoad asks for the block list first. Names and positions mirror
 * CZGSoftSaveAlgorithm, so a change on one side needs the same change on the other.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    internal class CZGSoftLoadAlgorithm : CzgComponentLoadAlgorithm<CZGSoft>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CZGSoft component)
        {
            CZGSoft czgSoft = component;
            var czgVer = czgSoft.Owner.CzgVersion;

            string serialSectionName = "Serial";
            var portIndex = COMPortIndex.COM1;
            // Position 1 of Serial holds the COM1 speed; position 0 is not read. A missing value
            // reads as 0 and goes through the same IsSpeedAvailable check, and any speed that
            // check rejects is replaced by 115200.
            var speedCom1 = czgLoader.ReadElementParameterAsInt(czgSoft.ComponentName, serialSectionName, 1, 0);
            if (!CZGComPort.IsSpeedAvailable(speedCom1))
                speedCom1 = 115200;

            czgSoft.GetComPort(portIndex).Speed = speedCom1;

            var terminalAddress = czgLoader.ReadElementParameterAsInt(czgSoft.ComponentName, serialSectionName, 2, 0);
            czgSoft.TerminalAddress = terminalAddress;

            if (czgVer >= "4.0.1.1")
            {
                portIndex= COMPortIndex.COM2;
                var speedCom2 = czgLoader.ReadElementParameterAsInt(czgSoft.ComponentName, serialSectionName, 4, 0);
                if (!CZGComPort.IsSpeedAvailable(speedCom2))
                    speedCom2 = 115200;
                czgSoft.GetComPort(portIndex).Speed = speedCom2;
            }
            else
                czgSoft.GetComPort(COMPortIndex.COM2).Speed = czgSoft.GetComPort(COMPortIndex.COM1).Speed;

            if (czgVer >= "4.0.1.2")
            {
                var countWaitModbusSectionName = "CountWaitModbus";
                int countWait = czgLoader.ReadElementParameterAsInt(componentName, countWaitModbusSectionName, 0, 0);
                czgSoft.GetComPort(COMPortIndex.COM1).ModbusDelay = countWait;

                int countWait2 = czgLoader.ReadElementParameterAsInt(componentName, countWaitModbusSectionName, 1, 0);
                czgSoft.GetComPort(COMPortIndex.COM2).ModbusDelay = countWait2;
            }

            // Читаем сведения для осциллографа
            string sectionName = "BlokDebug";
            // Block numbers in the file are 1-based with 0 meaning none: subtracting 1 turns 0,
            // also the default when missing, into -1 and so a null block, while 3 selects
            // BlockList[2].
            int blockWithDebugDataIndex = czgLoader.ReadElementParameterAsInt(componentName, sectionName, 0, 0) - 1;
            Blocks.CZGBlock blockWithDebugData = (blockWithDebugDataIndex >= 0)
                ? czgSoft.Owner.BlockList[blockWithDebugDataIndex]
                : null;
            // The eight index is 1-based too, but it has no null case: a stored 0 is kept as -1.
            int circuitEightWithDebugData = czgLoader.ReadElementParameterAsInt(componentName, sectionName, 1, 0) - 1;

            czgSoft.MeasuringOrganBlockEight.Block = blockWithDebugData;
            czgSoft.MeasuringOrganBlockEight.EightIndex = circuitEightWithDebugData;

            // Сведения о бите ошибки и бите срабатывания осциллограммы
            string debugParamsSectionName = "Bit_Err";
            int errorBitBlockIndex = czgLoader.ReadElementParameterAsInt(componentName, debugParamsSectionName, 0, 0) - 1;
            Blocks.CZGBlock errorBitBlock = (errorBitBlockIndex >= 0)
                ? czgSoft.Owner.BlockList[errorBitBlockIndex]
                : null;
            string errorBitWordMask = czgLoader.ReadElementParameterAsString(componentName, debugParamsSectionName, 1,
                                                                             "0x00000000");

            czgSoft.ErrorBit.Block = errorBitBlock;
            // Convert.ToUInt32 with base 16 accepts the 0x prefix, so "0x00000104" gives 260; text
            // that is not hexadecimal throws FormatException, which is not caught here.
            czgSoft.ErrorBit.CircuitSetMask = System.Convert.ToUInt32(errorBitWordMask, 16);

            string bitSrabName = "Bit_Srab";
            // Bit_Srab has the same layout as Bit_Err: a 1-based block number at position 0 and a
            // hexadecimal mask at position 1.
            int srabBitBlockIndex = czgLoader.ReadElementParameterAsInt(componentName, bitSrabName, 0, 0) - 1;
            Blocks.CZGBlock srabBitBlock = (srabBitBlockIndex >= 0)
                ? czgSoft.Owner.BlockList[srabBitBlockIndex]
                : null;
            string srabBitWordMask = czgLoader.ReadElementParameterAsString(componentName, bitSrabName, 1, "0x00000000");

            czgSoft.SrabBits.Block = srabBitBlock;
            czgSoft.SrabBits.CircuitSetMask = System.Convert.ToUInt32(srabBitWordMask, 16);

            #region TestRelay
            if (czgVer >= "4.0.5.0")
            {
                string bitTestReleName = "Bit_TestRele";
                int testRelayBitBlockIndex = czgLoader.ReadElementParameterAsInt(componentName, bitTestReleName, 0, 0) - 1;
                Blocks.CZGBlock testRelayBitBlock = (testRelayBitBlockIndex >= 0)
                    ? czgSoft.Owner.BlockList[testRelayBitBlockIndex]
                    : null;
                string testRelayBitWordMask = czgLoader.ReadElementParameterAsString(componentName, bitTestReleName, 1, "0x00000000");

                czgSoft.TestRelayBit.Block = testRelayBitBlock;
                czgSoft.TestRelayBit.CircuitSetMask = System.Convert.ToUInt32(testRelayBitWordMask, 16);
            }
            #endregion

            CZGOscillographParameters osciloParams = czgSoft.OscillographParameters;
            var oscillSectionName = "TimeOscill";

            double timeOscill = czgLoader.ReadElementParameterAsDouble(czgSoft.ComponentName, oscillSectionName, 0, 0);
            double timePreOscill = czgLoader.ReadElementParameterAsDouble(czgSoft.ComponentName, oscillSectionName, 1,
                                                                          0);

            if (czgSoft.Owner.Versions.GetVersion(Version.CZGVersionType.CZG) < "3.3.0.3")
            {
                timeOscill /= czgSoft.Owner.WorkingFrequency.Frequency;
                timePreOscill /= czgSoft.Owner.WorkingFrequency.Frequency;
            }

            osciloParams.OscillographyTime = timeOscill;
            osciloParams.PreModeOscillographyTime = timePreOscill;

            int maxOscillogramCount = czgLoader.ReadElementParameterAsInt(czgSoft.ComponentName, oscillSectionName, 2,
                                                                          0);
            osciloParams.MaxOscillogramCount = maxOscillogramCount;

            // Если версия ЧЗЖ будет < 4.0.0.0, то данная команда не выполнится
            if (czgVer >= "4.0.0.0")
            {
                bool debugData = czgLoader.ReadElementParameterAsBool(czgSoft.ComponentName, oscillSectionName, 3, false);
                osciloParams.DebugData = debugData;

                // Если версия ЧЗЖ будет >= 4.0.0.1, то данная команда выполнится
                if (czgVer >= "4.0.0.1")
                {
                    // Position 4 is 1-based with default 2, so a missing value gives index 1; a
                    // stored 0 or a negative number also ends as 1, because every result below 0
                    // is raised to 1.
                    int iMOSIndex1 = czgLoader.ReadElementParameterAsInt(czgSoft.ComponentName, oscillSectionName, 4, 2) - 1;
                    if (iMOSIndex1 < 0)
                        iMOSIndex1 = 1;
                    osciloParams.OscillographyStartIMOSIndex = iMOSIndex1;
                }

                // Position 6 gives the count N of write debug addresses, stored at positions 7 to
                // 6+N; position 7+N then gives the count of read addresses, which start at 8+N.
                // With N = 2 the write addresses sit at 7 and 8, the read count at 9 and the first
                // read address at 10.
                var lstAddr = new System.Collections.Generic.List<uint>();
                int cntAddrDebug = czgLoader.ReadElementParameterAsInt(czgSoft.ComponentName, oscillSectionName, 6, 0);
                for (int iAddrDebug = 0; iAddrDebug < cntAddrDebug; iAddrDebug++)
                {
                    string addrStr = czgLoader.ReadElementParameterAsString(czgSoft.ComponentName, oscillSectionName, 7 + iAddrDebug, "0x0");
                    lstAddr.Add(System.Convert.ToUInt32(addrStr, 16));
                }
                // AddRange appends, so these addresses follow any already in the list.
                osciloParams.OscillogramWritingDebugAddressList.AddRange(lstAddr.ToArray());

                var lstReadingAddr = new System.Collections.Generic.List<uint>();
                int cntReadingAddrDebug = czgLoader.ReadElementParameterAsInt(czgSoft.ComponentName, oscillSectionName, 7 + cntAddrDebug, 0);
                for (int iReadingAddrDebug = 0; iReadingAddrDebug < cntReadingAddrDebug; iReadingAddrDebug++)
                {
                    string addrStr = czgLoader.ReadElementParameterAsString(czgSoft.ComponentName, oscillSectionName, 8 + cntAddrDebug + iReadingAddrDebug, "0x0");
                    lstReadingAddr.Add(System.Convert.ToUInt32(addrStr, 16));
                }
                osciloParams.OscillogramReadingDebugAddressList.AddRange(lstReadingAddr.ToArray());
            }

            // owrwrite mode
            bool enableOverWrite = czgLoader.ReadElementParameterAsBool(czgSoft.ComponentName, "EnableOverWriteOsc", 0, false);
            osciloParams.OscillogrammOverwriteEnable = enableOverWrite;

            // MaskReady
            string maskReadyStr = czgLoader.ReadElementParameterAsString(czgSoft.ComponentName, "MaskaReady", 0, "0x0");
            // The ready mask is hexadecimal: text Convert.ToInt32 cannot parse falls back to 0,
            // and any result below 1 is raised to 1, so "0x0" gives 1 and "0x04" gives 4.
            // Convert.ToByte then needs the value to fit in a byte, so "0x1FF" throws
            // OverflowException.
            int maskReady = 0;
            try
            {
                maskReady = System.Convert.ToInt32(maskReadyStr, 16);
            }
            catch (System.FormatException)
            {
                maskReady = 0;
            }

            if (maskReady < 1)
                maskReady = 1;

            czgSoft.ReadyServiceSignalBitMaskInReceptBlock = System.Convert.ToByte(maskReady);


            // Sinchronize
            if (czgVer >= "4.0.1.3")
            {
                int timeCorrection =
                    czgLoader.ReadElementParameterAsInt(componentName, "SinchTimeCorrection", 0, 0);
                czgSoft.SoftwareSynchronization.TimeCorrection = timeCorrection;
            }

            // PPS synchronization and remote reset are read only from 4.0.2.0. The source circuit
            // number is 1-based like the block numbers, but here it is also checked against
            // ReceptCircuits.Count, so 0, a missing value or a number past the end all give null.
            if (czgVer >= "4.0.2.0")
            {
                var sync = czgSoft.HardwareSynchronization;
                string sinchPpsSectionName = "PPS_Sinch";

                int ppsSyncSrc = czgLoader.ReadElementParameterAsInt(componentName, sinchPpsSectionName, 0, 0) - 1;
                var receptCircuitSrc0 = (ppsSyncSrc >= 0 && ppsSyncSrc < czgSoft.Owner.BlockList.ReceptCircuits.Count)
                    ? czgSoft.Owner.BlockList.ReceptCircuits[ppsSyncSrc]
                    : null;
                sync.SyncSignalSourceReceptCircuit = receptCircuitSrc0;

                // The integer is cast straight to HardwareSyncSignalEdge, so a number outside the
                // enum's defined values is stored as it is.
                HardwareSyncSignalEdge syncSignalPhase
                    = (HardwareSyncSignalEdge)czgLoader.ReadElementParameterAsInt(componentName, sinchPpsSectionName, 1, 0);
                sync.FixSyncSignalEdge = syncSignalPhase;

                // Delay and calibration both default to 10 when missing.
                int timeDelay0 = czgLoader.ReadElementParameterAsInt(componentName, sinchPpsSectionName, 2, 10);
                sync.TimeDelay = timeDelay0;

                int adjustValue = czgLoader.ReadElementParameterAsInt(componentName, sinchPpsSectionName, 3, 10);
                sync.Calibration = adjustValue;

                bool sinchron = czgLoader.ReadElementParameterAsBool(componentName, sinchPpsSectionName, 4, false);
                sync.SyncEnable = sinchron;

                // RemoteReset
                bool remoteResetEnable = czgLoader.ReadElementParameterAsBool(componentName, "RemoteReset", 0, false);
                czgSoft.RemoteResetFromASUEnable = remoteResetEnable;
            }

            if (czgVer >= "4.0.3.0" && czgVer < "4.1.0.0")
            {
                LoadCzgConfigLanguage(czgLoader, componentName, "Language", czgSoft.Owner);
            }
        }

        /// <summary>
        /// Maps the key at position 0 to ConfigLanguage: "ru", "en" and "es" select Russian,
        /// English and Spanish. A missing key reads as "ru", and any other text leaves Russian,
        /// including "EN", because the switch is case-sensitive. The method is virtual, so a
        /// subclass can replace the mapping.
        /// </summary>
        protected virtual void LoadCzgConfigLanguage(IETALReader czgLoader, string componentName, string elementKey, CzgConfigBase czgConfig)
        {
            var lang = CzgConfigLanguage.Russian;
            var strLangKey = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, "ru");
            switch (strLangKey)
            {
            case "ru":
                lang = CzgConfigLanguage.Russian;
                break;

            case "en":
                lang = CzgConfigLanguage.English;
                break;

            case "es":
                lang = CzgConfigLanguage.Spanish;
                break;
            }

            czgConfig.ConfigLanguage = lang;
        }

        /// <summary>
        /// Block and recept circuit references are resolved through BlockList during loading, so
        /// the block list is requested in the Loaded state.
        /// </summary>
        protected override void DefineComponentsRequiredForLoad(CZGConfig czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.Loaded);
        }
    }
}
