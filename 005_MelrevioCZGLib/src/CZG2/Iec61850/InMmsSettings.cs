using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    // Named by 031 BlocksView2 (removal of MMS input blocks): the MMS input model.

    /// <summary>
    /// Блок виртуальных дискретных входов, принимаемых по MMS (MirBit).
    /// </summary>
    [Serializable]
    public class CzgMirBitInputBlock : CzgVirtualInputsBlock
    {
        public CzgMirBitInputBlock(LzgVirtualInputsBlock lzgBlock, int circCount = -1) : base(lzgBlock, circCount) { }
    }

    /// <summary>
    /// Блок виртуальных аналоговых входов, принимаемых по MMS.
    /// </summary>
    [Serializable]
    public class CzgAnalogInputBlock : CzgVirtualAnalogInputBlock
    {
        public CzgAnalogInputBlock(LzgVirtualAnalogInputBlock lzgBlock) : base(lzgBlock) { }
    }

    /// <summary>
    /// Список блоков входного сигнала MMS. LongChange отмечает список как измененный целиком
    /// (событие LongChanged), ResetLongChange снимает отметку.
    /// </summary>
    [Serializable]
    public class MmsInputBlockCollection<TBlock> : Collection<TBlock>
    {
        [field: NonSerialized]
        public event EventHandler LongChanged;

        public bool IsLongChanged { get; private set; }

        public void LongChange()
        {
            IsLongChanged = true;
            LongChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ResetLongChange()
        {
            IsLongChanged = false;
        }
    }

    /// <summary>Входной/выходной список сигналов MMS, ссылающийся на блоки входов.</summary>
    [Serializable]
    public abstract class InOutMmsSignalList
    {
        public abstract void ResetLongChange();
    }

    /// <summary>Список дискретных сигналов MMS: блоки MirBit, из которых он собран.</summary>
    [Serializable]
    public class InOutMirBitSignalList : InOutMmsSignalList
    {
        public MmsInputBlockCollection<CzgMirBitInputBlock> MirBitBlocks { get; } = new MmsInputBlockCollection<CzgMirBitInputBlock>();

        public override void ResetLongChange() => MirBitBlocks.ResetLongChange();
    }

    /// <summary>Список аналоговых сигналов MMS: блоки аналоговых входов, из которых он собран.</summary>
    [Serializable]
    public class InOutAnalogSignalList : InOutMmsSignalList
    {
        public MmsInputBlockCollection<CzgAnalogInputBlock> AnalogBlocks { get; } = new MmsInputBlockCollection<CzgAnalogInputBlock>();

        public override void ResetLongChange() => AnalogBlocks.ResetLongChange();
    }

    /// <summary>Набор списков сигналов MMS; ResetLongChange снимает отметку изменения со всех.</summary>
    [Serializable]
    public class InOutMmsSignalLists<TList> : List<TList> where TList : InOutMmsSignalList
    {
        public void ResetLongChange()
        {
            foreach (var list in this)
                list.ResetLongChange();
        }
    }

    /// <summary>
    /// Входящие по MMS сигналы: блоки дискретных (MirBit) и аналоговых входов, блоки, задающие
    /// размер, и списки сигналов, в которые блоки входят.
    /// </summary>
    [Serializable]
    public class InMmsSettings
    {
        public List<CzgMirBitInputBlock> MirBitInputBlocks { get; set; } = new List<CzgMirBitInputBlock>();
        public List<CzgMirBitInputBlock> MirBitInputSizeBlocks { get; set; } = new List<CzgMirBitInputBlock>();
        public InOutMmsSignalLists<InOutMirBitSignalList> InOutMirBitSignalLists { get; } = new InOutMmsSignalLists<InOutMirBitSignalList>();

        public List<CzgAnalogInputBlock> AnalogInputBlocks { get; set; } = new List<CzgAnalogInputBlock>();
        public List<CzgAnalogInputBlock> AnalogInputSizeBlocks { get; set; } = new List<CzgAnalogInputBlock>();
        public InOutMmsSignalLists<InOutAnalogSignalList> InOutAnalogSignalLists { get; } = new InOutMmsSignalLists<InOutAnalogSignalList>();
    }
}
