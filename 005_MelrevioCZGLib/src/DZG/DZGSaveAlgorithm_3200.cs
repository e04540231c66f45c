using System;
using System.IO;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.DZG
{
    class DZGSaveAlgorithm_3200 : DZGSaveAlgorithm_3100
    {
        protected virtual int VectorsNominalsRecordLength { get { return 896; } } //  512 + 256 + 128

        public override void Save(DZGFile dzgFile, CZGConfig czgConfig, CZGVersion appVersion, string userLogin)
        {
            SaveDZGFileHeader(dzgFile, czgConfig, appVersion, userLogin);
            SaveComPortsAndNet(dzgFile, czgConfig);
            SaveOscillographyTime(dzgFile, czgConfig);
            SavePredModeOscillographyTime(dzgFile, czgConfig);
            SaveChainsOscillography(dzgFile, czgConfig);
            SaveIMOSListOscillographyEnable(dzgFile, czgConfig);
            SaveIMOSListOscillography(dzgFile, czgConfig);
            SaveIMOSRegistrator(dzgFile, czgConfig);
            SaveChecks(dzgFile, czgConfig);
            SaveBlocksFixMask(dzgFile, czgConfig);
            SaveBlocksOutputEnableMask(dzgFile, czgConfig);
            SaveProtectsOnOff(dzgFile, czgConfig);
            SaveBitBuffer(dzgFile, czgConfig);
            SaveIMOSASUEnable(dzgFile, czgConfig);
            SaveIMOSASUFixing(dzgFile, czgConfig);

            dzgFile.AddRecord(0); //reserved

            SaveLogic8(dzgFile, czgConfig);
            SaveLogic(dzgFile, czgConfig);
            SaveDTList(dzgFile, czgConfig);
            SaveCounterList(dzgFile, czgConfig);
            SaveVectorsNominals(dzgFile, czgConfig); // VECTOR_NOMINALS_REC
            SaveADCCoeffs(dzgFile, czgConfig);
            SaveROList(dzgFile, czgConfig);
            SaveMatrix(dzgFile, czgConfig);
            SaveProtectList(dzgFile, czgConfig);
            // Appended after the protect list as the final record of this layout.
            SaveCabinetMeasurands(dzgFile, czgConfig);
        }

        protected override void SaveDZGFileHeader(DZGFile dzgFile, CZGConfig czgConfig, CZGVersion appVersion, string userLogin)
        {
            // The 256-byte record begins with two 16-character fields padded with '\0'. PadRight
            // never shortens a string, so a version or login longer than 16 characters writes more
            // and shifts the second field.
            BinaryWriter bufferWriter = dzgFile.AddRecord(16 * 16);
            bufferWriter.Write(appVersion.ToString().PadRight(16, '\0').ToCharArray());
            bufferWriter.Write(userLogin.PadRight(16, '\0').ToCharArray());
        }

        protected virtual void SaveVectorsNominals(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(VectorsNominalsRecordLength);

            // Vector nominals are written in VectorList order, with no filtering by type.
            foreach (CZGVector vector in czgConfig.VectorList)
                bufferWriter.Write(vector.Nominal);
        }
        protected override void SaveROList(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(ROListRecordLength);
            foreach (CZGProtect protect in czgConfig.ProtectList)
            {
                if (protect.ProtectType == CZG.Protects.CZGProtectType.ReactingBody)
                {
                    CZGReactingBody rt = protect as CZGReactingBody;
                    if (rt == null) continue;
                    bufferWriter.Write(rt.USrabUstavka.Value);
                    bufferWriter.Write(rt.KReturnUstavka.Value);

                    UInt32 flags = 0;
                    if (rt.USrabUstavka.UnitType == LZG.Protects.ProtectUstavkaUnitType.Absolute)
                        flags |= 1;

                    // No masking is applied, so the fields stay apart only while ROType - 1 and
                    // Index + 1 each fit in 7 bits. For example, Absolute, ROType 2, current
                    // input, Index 0 and SRAB_ZA_Bit 3 give 1 + 2 + 256 + 512 + 196608 = 197379.
                    flags |= (uint)((int)rt.ROType - 1) << 1;
                    // InputList must hold at least one entry. An unbound first input leaves bit 8
                    // clear.
                    if (rt.InputList[0].Binding != null && rt.InputList[0].Binding.MeasurandType == VectorMeasurandType.Current)
                        flags |= (1 << 8);

                    flags |= (uint)(rt.Index + 1) << 9;
                    flags |= (uint)rt.SRAB_ZA_Bit << 16;
                    bufferWriter.Write(flags);
                }
            }
        }
        /// <summary>
        /// Each Protect gets an 8-byte header followed by 12 bytes per setpoint. For example, two
        /// protects with 3 and 1 setpoints need (8 + 36) + (8 + 12) = 64 bytes.
        /// </summary>
        protected override void SaveProtectList(DZGFile dzgFile, CZGConfig czgConfig)
        {
            int recordLength = 0;
            foreach (CZGProtect prot in czgConfig.ProtectList)
                if (prot.ProtectType == CZGProtectType.Protect)
                    recordLength += 8 + 12 * prot.UstavkaList.Count;

            BinaryWriter bufferWriter = dzgFile.AddRecord((ushort)recordLength);

            foreach (CZGProtect prot in czgConfig.ProtectList)
                if (prot.ProtectType == CZGProtectType.Protect)
                {
                    // The header holds the LZG protect index + 1, the setpoint count and the
                    // protect index + 1, one byte each, followed by five zero bytes.
                    bufferWriter.Write((byte)(prot.LZGProtect.Index + 1));
                    bufferWriter.Write((byte)prot.UstavkaList.Count);
                    bufferWriter.Write((byte)(prot.Index + 1));
                    bufferWriter.Write(new byte[5]);
                    foreach (CZGProtectUstavka uust in prot.UstavkaList)
                    {
                        bufferWriter.Write(uust.Value);

                        UInt32 flags = 0;
                        if (uust.UnitType == LZG.Protects.ProtectUstavkaUnitType.Absolute) flags |= 1;

                        bufferWriter.Write(flags);
                    }
                }
        }

        /// <summary>
        /// Writes two bytes per cabinet measurand: the owning protect's Index + 1 and the measuring
        /// element's Index + 2, each truncated to a byte.
        /// </summary>
        protected virtual void SaveCabinetMeasurands(DZGFile dzgFile, CZGConfig czgConfig)
        {
            var recordLength = czgConfig.CabinetMeasurands.Count << 1;
            BinaryWriter bufferWriter = dzgFile.AddRecord((ushort)recordLength);
            foreach (CZGCabinetMeasurand cabinetMeasurand in czgConfig.CabinetMeasurands)
            {
                bufferWriter.Write((byte)(cabinetMeasurand.Protect.Index + 1));
                bufferWriter.Write((byte)(cabinetMeasurand.ProtectMeasuring.Index + 2));
            }
        }
    }
}
