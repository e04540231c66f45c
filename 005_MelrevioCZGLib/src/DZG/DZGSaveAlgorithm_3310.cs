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
    internal class DZGSaveAlgorithm_3310 : DZGSaveAlgorithm_3300
    {
        protected override ushort RegistratorRecordLength
        {
            get
            {
                return 560;
            }
        }

        protected override ushort VectorsTransformationCoeffsRecordLength
        {
            get
            {
                return 2048;
            }
        }

        protected override int VectorsNominalsRecordLength { get { return 2048; } }

        protected override ushort ROListRecordLength { get { return 1152; } }

        public override void Save(DZGFile dzgFile, CZGConfig czgConfig, CZG.Version.CZGVersion appVersion, string userLogin)
        {
            // The three new records follow every record written by the base sequence.
            base.Save(dzgFile, czgConfig, appVersion, userLogin);

            SaveReceptCircuitsInOutMask(dzgFile, czgConfig);
            SaveReceptCircuitsValueOnOut(dzgFile, czgConfig);
            SaveTimeSyncParams(dzgFile, czgConfig);
        }

        protected override void SaveROList(DZGFile dzgFile, CZGConfig czgConfig)
        {
            // Only reacting-body items are written. Each one is two setpoint values, a packed flag
            // word, a short off-circuit index, an edge byte and a pad byte.
            var stream = dzgFile.AddRecord(ROListRecordLength);

            foreach (var item in czgConfig.ProtectList)
                if (item.ProtectType == CZGProtectType.ReactingBody)
                {
                    var rbProtect = item as CZGReactingBody;

                    // An item typed as a reacting body that is not a CZGReactingBody is skipped
                    // and writes nothing.
                    if (rbProtect == null)
                        continue;

                    stream.Write(rbProtect.USrabUstavka.Value);
                    stream.Write(rbProtect.KReturnUstavka.Value);

                    uint data = 0;

                    // Flag word bits: bit 0 marks an absolute setpoint, bits 1 and up hold ROType
                    // minus one, bit 8 marks a current input, bits 9 and up hold the one-based
                    // index, and bits 16 and up hold SRAB_ZA_Bit. Example: absolute, ROType 2,
                    // current input, Index 0 and SRAB_ZA_Bit 3 give 1+2+256+512+196608 = 197379.
                    if (rbProtect.USrabUstavka.UnitType == ProtectUstavkaUnitType.Absolute)
                        data |= 1;

                    data |= (((uint)rbProtect.ROType - 1) << 1);

                    // Only the first input's binding is checked. A null binding leaves bit 8
                    // clear.
                    if (rbProtect.InputList[0].Binding != null && rbProtect.InputList[0].Binding.MeasurandType == VectorMeasurandType.Current)
                        data |= (1u << 8);

                    data |= (uint)((rbProtect.Index + 1) << 9);
                    data |= (uint)(rbProtect.SRAB_ZA_Bit << 16);

                    stream.Write(data);

                    // -1 marks that there is no off recept circuit. Otherwise the position
                    // returned by BlockList.IndexOfReceptCircuit is stored as a short.
                    short offReceptCircuitIndex = (rbProtect.OffReceptCircuit != null) ? ((short)czgConfig.BlockList.IndexOfReceptCircuit(rbProtect.OffReceptCircuit)) : ((short)-1);

                    stream.Write(offReceptCircuitIndex);

                    // A falling edge is written as 0 and any other edge setting as 1.
                    byte signalEdge = (rbProtect.OffSignalEdge == CZGProtectOffSignalEdge.Falling) ? (byte)0 : (byte)1;
                    stream.Write(signalEdge);

                    stream.Write((byte)0);
                }
        }

        protected override void SaveProtectList(DZGFile dzgFile, CZGConfig czgConfig)
        {
            // The length is summed first because AddRecord needs it up front. Each protect is
            // sized as 8 header bytes plus 12 per setpoint. Example: protects with 3 and 1
            // setpoints need 44 + 20 = 64 bytes.
            int dataLength = 0;

            foreach (var item in czgConfig.ProtectList)
                if (item.ProtectType == CZGProtectType.Protect)
                    dataLength += 8 + 12 * item.UstavkaList.Count;

            var stream = dzgFile.AddRecord((ushort)dataLength);

            foreach (var protect in czgConfig.ProtectList)
            {
                if (protect.ProtectType == CZGProtectType.Protect)
                {
                    // The header holds the one-based LZG protect index, the setpoint count, the
                    // one-based protect index, a pad byte, the off-circuit short, the edge byte
                    // and another pad byte, 8 bytes in all.
                    stream.Write((byte)(protect.LZGProtect.Index + 1));
                    stream.Write((byte)protect.UstavkaList.Count);
                    stream.Write((byte)(protect.Index + 1));
                    stream.Write((byte)0);

                    short offReceptCircuitIndex = (protect.OffReceptCircuit != null) ? ((short)czgConfig.BlockList.IndexOfReceptCircuit(protect.OffReceptCircuit)) : ((short)-1);

                    stream.Write(offReceptCircuitIndex);

                    byte signalEdge = (protect.OffSignalEdge == CZGProtectOffSignalEdge.Falling) ? (byte)0 : (byte)1;
                    stream.Write(signalEdge);

                    stream.Write((byte)0);

                    foreach (var ustavka in protect.UstavkaList)
                    {
                        stream.Write(ustavka.Value);
                        // Each setpoint value is followed by a unit word in which only bit 0 is
                        // used, set for absolute units.
                        uint ustavkaUnit = 0;

                        if (ustavka.UnitType == ProtectUstavkaUnitType.Absolute)
                            ustavkaUnit |= 1;

                        stream.Write(ustavkaUnit);
                    }
                }
            }
        }

        protected virtual void SaveReceptCircuitsInOutMask(DZGFile dzgFile, CZGConfig czgConfig)
        {
            // Each recept block writes one word in which bit j is set when circuit j is an
            // activated CZGReceptCircuit. Example: activated circuits 0 and 3 give a mask of 9.
            var stream = dzgFile.AddRecord(32);

            for (int i = 0; i < czgConfig.BlockList.ReceptBlocksCount; i++)
            {
                var block = czgConfig.BlockList.GetReceptBlock(i);
                uint mask = 0;

                for (int j = 0; j < 32; j++)
                    if (block.Circuits[j] is CZGReceptCircuit && (block.Circuits[j] as CZGReceptCircuit).Activated)
                        mask |= (1u << j);

                stream.Write(mask);
            }
        }

        protected virtual void SaveReceptCircuitsValueOnOut(DZGFile dzgFile, CZGConfig czgConfig)
        {
            var stream = dzgFile.AddRecord(32);

            for (int i = 0; i < czgConfig.BlockList.ReceptBlocksCount; i++)
            {
                var block = czgConfig.BlockList.GetReceptBlock(i);
                uint value = 0;

                // Uses the same bit layout as the activation mask, but bit j carries
                // ValueOnDeactivate. Circuits that are not recept circuits leave their bit clear.
                for (int j = 0; j < 32; j++)
                    if (block.Circuits[j] is CZGReceptCircuit && (block.Circuits[j] as CZGReceptCircuit).ValueOnDeactivate)
                        value |= (1u << j);

                stream.Write(value);
            }
        }

        protected virtual void SaveTimeSyncParams(DZGFile dzgFile, CZGConfig czgConfig)
        {
            var stream = dzgFile.AddRecord(32);

            var timeSyncParams = czgConfig.Soft.HardwareSynchronization;
            var softSyncParams = czgConfig.Soft.SoftwareSynchronization;


            // The hardware edge, calibration and enable flag are written as shorts. They are
            // followed by an interface byte, a pad byte and the software time correction.
            stream.Write((short)timeSyncParams.FixSyncSignalEdge);
            stream.Write((short)timeSyncParams.Calibration);
            stream.Write((short)((timeSyncParams.SyncEnable) ? 1 : 0));

            int intSyncEnables = 0;
            // Bit i is set when interface i has SyncEnable. Example: interfaces 0 and 2 enabled
            // give 5. The value is cast to a byte when written.
            for (int i = 0; i < czgConfig.InterfaceList.Count; i++)
                if (czgConfig.InterfaceList[i].SyncEnable)
                    intSyncEnables |= (1 << i);

            stream.Write((byte)intSyncEnables);
            stream.Write((byte)0);
            stream.Write(softSyncParams.TimeCorrection);
        }
    }
}
