using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.DZG
{
    class DZGLoadAlgorithm_3310 : DZGLoadAlgorithm_3300
    {
        public override void Load(DZGFile dzgFile, CZGConfig czgConfig)
        {
            // The base loader consumes the earlier records. Each of the three calls below takes
            // its own record via ReadRecord, so their order matches the record order in the file.
            base.Load(dzgFile, czgConfig);
            LoadReceptCircuitOnOffState(dzgFile.ReadRecord(), czgConfig);
            LoadReceptCircuitValueOnOff(dzgFile.ReadRecord(), czgConfig);
            LoadTimeSyncParameters(dzgFile.ReadRecord(), czgConfig);
        }


        /// <summary>
        /// Each reacting body takes 24 bytes: two doubles (pickup and return coefficient), an Int32
        /// flag word, an Int16 recept circuit index, an edge byte and a padding byte. Entries of
        /// other protect types, or ones that fail the cast, consume no bytes, so the list must
        /// match the file entry for entry.
        /// </summary>
        protected override void LoadROList(System.IO.BinaryReader recordReader, CZGConfig czgConfig)
        {
            foreach (CZGProtect protect in czgConfig.ProtectList)
            {
                if (protect.ProtectType == CZG.Protects.CZGProtectType.ReactingBody)
                {
                    CZGReactingBody rt = protect as CZGReactingBody;
                    if (rt == null) continue;
                    rt.USrabUstavka.Value = recordReader.ReadDouble();
                    rt.KReturnUstavka.Value = recordReader.ReadDouble();
                    // Only bit 0 of the flag word is used: clear means Nominal, set means
                    // Absolute.
                    rt.USrabUstavka.UnitType = ((recordReader.ReadInt32() & 1) == 0)
                        ? ProtectUstavkaUnitType.Nominal
                        : ProtectUstavkaUnitType.Absolute;

                    // A negative index such as -1 leaves the body without an off circuit. A
                    // non-negative value indexes BlockList.ReceptCircuits directly.
                    int offReceptIndex = recordReader.ReadInt16();
                    rt.OffReceptCircuit = (offReceptIndex >= 0) ? czgConfig.BlockList.ReceptCircuits[offReceptIndex] : null;
                    // The byte is cast to the enum as is, with no range check.
                    rt.OffSignalEdge = (CZGProtectOffSignalEdge)recordReader.ReadByte();
                    recordReader.ReadByte(); // RESERVED                    
                }
            }
        }
        /// <summary>
        /// Each Protect entry starts with an 8-byte header. It holds three index/count bytes, a pad
        /// byte, an Int16 recept circuit index, an edge byte and a pad byte. After the header come
        /// ustavkaCount pairs of double value and Int32 flags, 12 bytes each.
        /// </summary>
        protected override void LoadProtectList(System.IO.BinaryReader recordReader, CZGConfig czgConfig)
        {
            foreach (CZGProtect protect in czgConfig.ProtectList)
            {
                if (protect.ProtectType == CZG.Protects.CZGProtectType.Protect)
                {
                    // The LZG and CZG protect indices are read only to advance past them; the
                    // target protect comes from the list position instead.
                    int lzgProtectIndex = recordReader.ReadByte();
                    int ustavkaCount = recordReader.ReadByte();
                    int czgProtectIndex = recordReader.ReadByte();
                    recordReader.ReadByte();

                    int offReceptIndex = recordReader.ReadInt16();
                    protect.OffReceptCircuit = (offReceptIndex >= 0) ? czgConfig.BlockList.ReceptCircuits[offReceptIndex] : null;
                    protect.OffSignalEdge = (CZGProtectOffSignalEdge)recordReader.ReadByte();
                    recordReader.ReadByte(); // RESERVED 

                    // The count comes from the file, so UstavkaList must have at least that many
                    // items. For example, a count of 3 reads 36 bytes after the header.
                    for (int i = 0; i < ustavkaCount; i++)
                    {
                        protect.UstavkaList[i].Value = recordReader.ReadDouble();
                        protect.UstavkaList[i].UnitType = ((recordReader.ReadInt32() & 1) == 0)
                            ? ProtectUstavkaUnitType.Nominal
                            : ProtectUstavkaUnitType.Absolute;
                    }
                }
            }
        }
        /// <summary>
        /// Reads one UInt32 per recept block, where bit k is the state of circuit k. For example,
        /// 0x00000005 activates circuits 0 and 2. Circuits that are not CZGReceptCircuit keep their
        /// state, but their bit is still consumed as part of the 4-byte word.
        /// </summary>
        protected virtual void LoadReceptCircuitOnOffState(System.IO.BinaryReader recordReader, CZGConfig czgConfig)
        {
            for (int i = 0; i < czgConfig.BlockList.ReceptBlocksCount; i++)
            {
                var rceptBlock = czgConfig.BlockList.GetReceptBlock(i); // сигнальные блоки всегда первые
                uint circuitActivateByte = recordReader.ReadUInt32();
                // The loop runs over all 32 bit positions, so Circuits must hold at least 32
                // entries per recept block.
                for (int k = 0; k < 32; k++)
                {
                    CZG.Blocks.CZGReceptCircuit rc = rceptBlock.Circuits[k] as CZG.Blocks.CZGReceptCircuit;
                    if (rc != null) rc.Activated = (circuitActivateByte & (1 << k)) != 0;
                }
            }
        }


        /// <summary>
        /// Same layout as the activation record, one UInt32 per recept block. Here bit k sets the
        /// value circuit k takes on deactivation.
        /// </summary>
        protected virtual void LoadReceptCircuitValueOnOff(System.IO.BinaryReader recordReader, CZGConfig czgConfig)
        {
            for (int i = 0; i < czgConfig.BlockList.ReceptBlocksCount; i++)
            {
                var rceptBlock = czgConfig.BlockList.GetReceptBlock(i); // сигнальные блоки всегда первые
                uint circuitValueByte = recordReader.ReadUInt32();
                for (int k = 0; k < 32; k++)
                {
                    CZG.Blocks.CZGReceptCircuit rc = rceptBlock.Circuits[k] as CZG.Blocks.CZGReceptCircuit;
                    if (rc != null) rc.ValueOnDeactivate = (circuitValueByte & (1 << k)) != 0;
                }
            }
        }
        /// <summary>
        /// Record layout is Int16 edge, Int16 calibration, Int16 flag word (bit 0 = sync enable),
        /// one interface mask byte, one pad byte and Int32 time correction: 12 bytes in all.
        /// </summary>
        protected virtual void LoadTimeSyncParameters(System.IO.BinaryReader recordReader, CZGConfig czgConfig)
        {
            czgConfig.Soft.HardwareSynchronization.FixSyncSignalEdge = (CZG.HardwareSyncSignalEdge)recordReader.ReadInt16();
            czgConfig.Soft.HardwareSynchronization.Calibration = recordReader.ReadInt16();
            czgConfig.Soft.HardwareSynchronization.SyncEnable = (recordReader.ReadInt16() & 1) != 0;

            int interfSyncEnable = recordReader.ReadByte();
            // Bit i of the mask enables interface i. Only bits 0–7 exist in the byte, so
            // interfaces from index 8 onward always get SyncEnable false.
            for (int i = 0; i < czgConfig.InterfaceList.Count; i++) czgConfig.InterfaceList[i].SyncEnable = (interfSyncEnable & (1 << i)) != 0;

            recordReader.ReadByte(); // RESERVED

            czgConfig.Soft.SoftwareSynchronization.TimeCorrection = recordReader.ReadInt32();
        }
    }
}
