using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.CZG.Registrator;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Matrix;

namespace Melrevio.CZGLib.DZG
{
    internal class DZGSaveAlgorithm_3300 : DZGSaveAlgorithm_3201
    {
        /// <summary>
        /// Fixed sizes for this layout replace the inherited values.
        /// </summary>
        protected override int BlockAddressesCount
        {
            get
            {
                return 12;
            }
        }

        protected override ushort IMOSOscillographyRecordLength
        {
            get
            {
                return 32;
            }
        }

        protected override ushort IMOSASURecordLength
        {
            get
            {
                return 32;
            }
        }

        protected override ushort DTRecordLength { get { return 1728; } }

        protected override ushort ProtectOnOffRecordLength { get { return 12; } }

        protected virtual ushort RegistratorRecordLength { get { return 288; } }

        protected virtual ushort VectorsTransformationCoeffsRecordLength { get { return 896; } }

        public override void Save(DZGFile dzgFile, CZGConfig czgConfig, CZG.Version.CZGVersion appVersion, string userLogin)
        {
            // Records are added as the steps run, so this sequence fixes where each record sits in
            // the file. The header comes first and the cabinet measurands come last.
            SaveDZGFileHeader(dzgFile, czgConfig, appVersion, userLogin);
            SaveComPortsAndNet(dzgFile, czgConfig);
            SaveOscillographyTime(dzgFile, czgConfig);
            SavePredModeOscillographyTime(dzgFile, czgConfig);
            SaveChainsOscillography(dzgFile, czgConfig);
            SaveIMOSListOscillographyEnable(dzgFile, czgConfig);
            SaveIMOSListOscillography(dzgFile, czgConfig);
            SaveRegistrator(dzgFile, czgConfig);
            SaveChecks(dzgFile, czgConfig);
            SaveBlocksFixMask(dzgFile, czgConfig);
            SaveBlocksOutputEnableMask(dzgFile, czgConfig);
            SaveProtectsOnOff(dzgFile, czgConfig);
            SaveBitBuffer(dzgFile, czgConfig);
            SaveIMOSASUEnable(dzgFile, czgConfig);
            SaveIMOSASUFixing(dzgFile, czgConfig);
            SaveVectorsTransformationCoeffs(dzgFile, czgConfig);
            SaveLogic8(dzgFile, czgConfig);
            SaveLogic(dzgFile, czgConfig);
            SaveDTList(dzgFile, czgConfig);
            SaveCounterList(dzgFile, czgConfig);
            SaveVectorsNominals(dzgFile, czgConfig);
            SaveADCCoeffs(dzgFile, czgConfig);
            SaveROList(dzgFile, czgConfig);
            SaveMatrix(dzgFile, czgConfig);
            SaveProtectList(dzgFile, czgConfig);
            SaveCabinetMeasurands(dzgFile, czgConfig);
        }

        protected virtual void SaveRegistrator(DZGFile dzgFile, CZGConfig czgConfig)
        {
            // Layout: the interface count, the group count, one mask count per group, then for
            // each interface the 32-bit masks of every group in turn. Example: 2 interfaces and
            // groups with 2 and 3 masks write the counts 2, 2, 2 and 3, then 10 masks, five per
            // interface.
            var stream = dzgFile.AddRecord(RegistratorRecordLength);

            stream.Write((ushort)czgConfig.InterfaceList.Count);
            stream.Write((ushort)czgConfig.Registrator.Count);

            foreach (var group in czgConfig.Registrator)
                stream.Write((ushort)group.Mask32Count);

            for (int i = 0; i < czgConfig.InterfaceList.Count; i++)
            {
                var iface = czgConfig.InterfaceList[i];

                foreach (var group in czgConfig.Registrator)
                {
                    for (int m = 0; m < group.Mask32Count; m++)
                    {
                        // Masks are grouped by interface first. A reader therefore needs every
                        // group's mask count before it can find the masks of a given interface.
                        stream.Write(group.GetRegistrationMask32(m, iface));
                    }
                }
            }
        }

        protected virtual void SaveVectorsTransformationCoeffs(DZGFile dzgFile, CZGConfig czgConfig)
        {
            // Writes one Transformation value per vector, in VectorList order. The record length
            // is fixed and does not depend on the number of vectors.
            var stream = dzgFile.AddRecord(VectorsTransformationCoeffsRecordLength);

            foreach (var vector in czgConfig.VectorList)
                stream.Write(vector.Transformation);
        }
    }
}
