/*
 * Builds a fixed table of logic buffers, one per LzgLogicBufferType value, and answers subbuffer
 * sizes and offsets within some of them. The constructor sets each buffer's word capacity and
 * splits it into subbuffers. SwitchDevicesBuffer gets an LzgSwitchingDevicesLogicBuffer instead of
 * a plain buffer. Lookups cast the enum to a list index, so a buffer's position matches its type
 * only while the enum values run 0, 1, 2 and so on without gaps, and no item is inserted before
 * them. The remaining helpers turn those sizes into word counts and offsets inside the
 * LogicSettings, TempLogic and FlexLogic buffers.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgListLogicBuffers : LzgElementListComponent2<LzgLogicBuffer>
    {
        public LzgListLogicBuffers(LzgConfig2 owner)
            : base(owner)
        {
            // Getting names and parsing them visits each declared value once, ordered by
            // underlying value. Adding buffers in that order is what GetBufferOfType relies on.
            Enum.GetNames(typeof(LzgLogicBufferType))
                .Select(x => (LzgLogicBufferType)Enum.Parse(typeof(LzgLogicBufferType), x))
                .ToList()
                .ForEach(buffType =>
                {
                    var buff = new LzgLogicBuffer { LzgLogicBufferType = buffType };
                    // Sets the word capacity. Unlisted types, including LogicSettings and
                    // TempLogic, fall to the default of 256.
                    switch (buffType)
                    {
                        case LzgLogicBufferType.OutputMU:
                        case LzgLogicBufferType.ServiceBuffer:
                        case LzgLogicBufferType.BitsConst:
                        case LzgLogicBufferType.FlagsValidInputs:
                        case LzgLogicBufferType.DPU_LogicBuffer:
                        case LzgLogicBufferType.DPU_StateFlagBuffer:
                            buff.MaximumWordsInBuffer = 1;
                            break;

                        case LzgLogicBufferType.KeybEvents:
                        case LzgLogicBufferType.FlexLogicTempVars:
                        case LzgLogicBufferType.DPU_StateLogicBuffer:
                            buff.MaximumWordsInBuffer = 2;
                            break;

                        case LzgLogicBufferType.DPU_StateAkBuffer:
                            buff.MaximumWordsInBuffer = 3;
                            break;

                        case LzgLogicBufferType.DPU_RemoteControlBuffer:
                            buff.MaximumWordsInBuffer = 4;
                            break;

                        case LzgLogicBufferType.BlockStateDiagBuffer:
                            buff.MaximumWordsInBuffer = 6;
                            break;

                        case LzgLogicBufferType.DPU_MeasureIndicationBuffer:
                            buff.MaximumWordsInBuffer = 9;
                            break;

                        case LzgLogicBufferType.RamBuffer:
                        case LzgLogicBufferType.SwitchBuffer:
                            buff.MaximumWordsInBuffer = 16;
                            break;

                        case LzgLogicBufferType.LogicInputsWithoutMask:
                            buff.MaximumWordsInBuffer = 220;
                            break;

                        case LzgLogicBufferType.BlockExtStateBuffer:
                            buff.MaximumWordsInBuffer = 256;
                            break;

                        case LzgLogicBufferType.FlexLogicSettings:
                            buff.MaximumWordsInBuffer = 270;
                            break;
                        // Replaces the plain buffer with the subtype before any subbuffer is
                        // added, so the second switch fills the subtype object. Its single
                        // subbuffer comes from that switch's default, 256, while its capacity is
                        // 2475.
                        case LzgLogicBufferType.SwitchDevicesBuffer:
                            buff = new LzgSwitchingDevicesLogicBuffer { LzgLogicBufferType = buffType };
                            buff.MaximumWordsInBuffer = 2475;
                            break;

                        default:
                            buff.MaximumWordsInBuffer = 256;
                            break;
                    }


                    // Splits the buffer into subbuffers. LogicSettings gets 1 + 10 + 245 and
                    // TempLogic gets 20 + 10 + 226, each totalling 256. Every other type gets
                    // exactly one subbuffer, so each buffer has at least one.
                    switch (buffType)
                    {
                        case LzgLogicBufferType.LogicSettings:
                            buff.Subbufers.AddRange(new[] {
                                new LzgSubbuffer(1),
                                new LzgSubbuffer(10),
                                new LzgSubbuffer(245) });
                            break;
                        case LzgLogicBufferType.TempLogic:
                            buff.Subbufers.AddRange(new[] {
                                new LzgSubbuffer(20),
                                new LzgSubbuffer(10),
                                new LzgSubbuffer(226) });
                            break;
                        case LzgLogicBufferType.OutputMU:
                        case LzgLogicBufferType.ServiceBuffer:
                        case LzgLogicBufferType.BitsConst:
                        case LzgLogicBufferType.FlagsValidInputs:
                        case LzgLogicBufferType.DPU_LogicBuffer:
                        case LzgLogicBufferType.DPU_StateFlagBuffer:
                            buff.Subbufers.Add(new LzgSubbuffer(1));
                            break;

                        case LzgLogicBufferType.KeybEvents:
                        case LzgLogicBufferType.FlexLogicTempVars:
                        case LzgLogicBufferType.DPU_StateLogicBuffer:
                        case LzgLogicBufferType.DPU_StateAkBuffer:
                            buff.Subbufers.Add(new LzgSubbuffer(2));
                            break;

                        case LzgLogicBufferType.DPU_RemoteControlBuffer:
                            buff.Subbufers.Add(new LzgSubbuffer(4));
                            break;

                        case LzgLogicBufferType.BlockStateDiagBuffer:
                            buff.Subbufers.Add(new LzgSubbuffer(6));
                            break;

                        case LzgLogicBufferType.DPU_MeasureIndicationBuffer:
                            buff.Subbufers.Add(new LzgSubbuffer(9));
                            break;

                        case LzgLogicBufferType.RamBuffer:
                        case LzgLogicBufferType.SwitchBuffer:
                            buff.Subbufers.Add(new LzgSubbuffer(16));
                            break;

                        case LzgLogicBufferType.LogicInputsWithoutMask:
                            buff.Subbufers.Add(new LzgSubbuffer(220));
                            break;

                        case LzgLogicBufferType.BlockExtStateBuffer:
                            buff.Subbufers.Add(new LzgSubbuffer(256));
                            break;

                        case LzgLogicBufferType.FlexLogicSettings:
                            buff.Subbufers.Add(new LzgSubbuffer(270));
                            break;

                        default:
                            buff.Subbufers.Add(new LzgSubbuffer(256));
                            break;
                    }

                    // Adding in enum order keeps each buffer's list position equal to its type
                    // value.
                    this.Add(buff);
                });
        }

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Returns null when the list is too short for the type's value. For example, value 5 needs
        /// a Count of at least 6.
        /// </summary>
        private LzgLogicBuffer GetBufferOfType(LzgLogicBufferType type)
        {
            if (this.Count <= (int)type)
                return null;
            return this[(int)type];
        }

        public int GetProgramLiningSizeInLogicSettingsBuffer()
        {
            var buf = GetBufferOfType(LzgLogicBufferType.LogicSettings);
            // Half of the middle LogicSettings subbuffer, so 10 gives 5 by integer division. The
            // result is 0 when the buffer or that subbuffer is missing.
            return buf != null && buf.Subbufers.Count > 1 ? buf.Subbufers[1].Size / 2 : 0;
        }

        public int GetElementsSizeInLogicSettingsBuffer()
        {
            var buf = GetBufferOfType(LzgLogicBufferType.LogicSettings);
            // Size of the third LogicSettings subbuffer, 245 with the built-in table.
            return buf != null && buf.Subbufers.Count > 2 ? buf.Subbufers[2].Size : 0;
        }

        public int GetElementsOffsetInLogicSettingsBuffer()
        {
            var buf = GetBufferOfType(LzgLogicBufferType.LogicSettings);
            // Elements start after the first two subbuffers: 1 + 10 = 11 by default.
            return buf != null && buf.Subbufers.Count > 1 ? buf.Subbufers[0].Size + buf.Subbufers[1].Size : 0;
        }

        public int GetTempSizeInTempLogicBuffer()
        {
            var buf = GetBufferOfType(LzgLogicBufferType.TempLogic);
            // Has no Count check and relies on the first subbuffer that the constructor always
            // adds. The result is 20 by default.
            return buf != null ? buf.Subbufers[0].Size : 0;
        }

        public int GetSwitchesAndLiningsSizeInTempLogicBuffer()
        {
            var buf = GetBufferOfType(LzgLogicBufferType.TempLogic);
            return buf != null && buf.Subbufers.Count > 1 ? buf.Subbufers[1].Size : 0;
        }

        public int GetProgramLiningsOffsetInTempLogicBuffer()
        {
            var buf = GetBufferOfType(LzgLogicBufferType.TempLogic);
            // Offset past the first subbuffer plus half the second: 20 + 10 / 2 = 25 by default.
            return buf != null && buf.Subbufers.Count > 1 ? buf.Subbufers[0].Size + buf.Subbufers[1].Size / 2 : 0;
        }

        public int GetElementsSizeInTempLogicBuffer()
        {
            var buf = GetBufferOfType(LzgLogicBufferType.TempLogic);
            // Size of the third TempLogic subbuffer, 226 by default.
            return buf != null && buf.Subbufers.Count > 2 ? buf.Subbufers[2].Size : 0;
        }

        public int GetElementsOffsetInTempLogicBuffer()
        {
            var buf = GetBufferOfType(LzgLogicBufferType.TempLogic);
            // Elements start after the first two TempLogic subbuffers: 20 + 10 = 30 by default.
            return buf != null && buf.Subbufers.Count > 1 ? buf.Subbufers[0].Size + buf.Subbufers[1].Size : 0;
        }

        public int GetElementsSizeInFlexLogicSettingsBuffer()
        {
            var buf = GetBufferOfType(LzgLogicBufferType.FlexLogicSettings);
            // Size of the single FlexLogicSettings subbuffer, 270 by default.
            return buf != null ? buf.Subbufers[0].Size : 0;
        }

        public int GetFlexElementsSizeInTempLogicBuffer()
        {
            var buf = GetBufferOfType(LzgLogicBufferType.FlexLogicTempVars);
            // Size of the single FlexLogicTempVars subbuffer, 2 by default.
            return buf != null ? buf.Subbufers[0].Size : 0;
        }

        public int GetAccessMatrixOutputsCount()
        {
            // Uses list position 17 directly rather than a type, and multiplies its word capacity
            // by 16. For example, 256 words give 4096. The result is 0 when there are 17 or fewer
            // buffers.
            if (this.Count > 17)
                return this[17].MaximumWordsInBuffer * 16;
            return 0;
        }

        public const string _ComponentName = "ListLogicBuffers";
    }

    [Serializable]
    public class LzgLogicBuffer : LZG.LzgElement<LzgListLogicBuffers>
    {
        /// <summary>
        /// Word capacity set by the owning list's constructor. Subbuffer sizes are kept separately
        /// in Subbufers.
        /// </summary>
        public int MaximumWordsInBuffer;

        /// <summary>
        /// Matches this buffer's position in LzgListLogicBuffers.
        /// </summary>
        public LzgLogicBufferType LzgLogicBufferType;
        public List<LzgSubbuffer> Subbufers = new List<LzgSubbuffer>();
    }
    [Serializable]
    public class LzgSubbuffer
    {
        public int Size
        {
            get;
            set;
        }

        public string Name
        {
            get; 
            set;
        }

        /// <summary>
        /// Size starts as the given word count, and Name stays unset.
        /// </summary>
        public LzgSubbuffer(int maxWordsInSubbuffer)
        {
            Size = maxWordsInSubbuffer;
        }        
    }
}
