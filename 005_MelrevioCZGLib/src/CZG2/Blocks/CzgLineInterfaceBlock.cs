/*
 * Holds the signals-per-message count of a line-interface block as a parameter (default 32),
 * together with plain fields for limits, a part count and receiver and transmitter command lists.
 * Setting the count through the property also recomputes PartSignalCount.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.DigitalInterfaceUnit;

namespace Melrevio.CZGLib.CZG2.Blocks {
    /// <summary>
    /// Блок интерфейса линий связи
    /// </summary>
    [Serializable]
    public class CzgLineInterfaceBlock : CzgBlock2<LzgLineInterfaceBlock> {
        public CzgLineInterfaceBlock(LzgLineInterfaceBlock lzgBlock) : base(lzgBlock) {
            SignalsCount_Param = this.CreateCzgParameter(32);
        }

        /// <summary>
        /// Кол-во сигналов в посылке
        /// </summary>
        public ICzgParameter<int> SignalsCount_Param { get; private set; }

        /// <summary>
        /// Кол-во сигналов в посылке
        /// </summary>
        public int SignalsCount
        {
            get { return this.GetCzgParameterValue(SignalsCount_Param); }
            // PartSignalCount is recomputed before the equality check, so it refreshes even when
            // the count is unchanged. The integer division drops any remainder. The constructor
            // writes the parameter directly, so PartSignalCount stays 0 until this setter runs.
            set
            {
                PartSignalCount = value / Features.CommandSetSignalsCount;
                if (SignalsCount == value) return;
                this.SetCzgParameterValue(SignalsCount_Param, value);
                if (SignalsCountChanged != null)
                    SignalsCountChanged(this, null);
            }
        }

        public event EventHandler SignalsCountChanged;

        /// <summary>
        /// Устанавливает кол-во сигналов в посылке
        /// </summary>
        public void SetSignalsCount(int cnt)
        {
            if (cnt < 0) return;
            SignalsCount = cnt;
        }

        public int MaxSignalCount=96;
        public int LineInterfacesCount=2;

        public int PartSignalCount=0;
        public List<LzgLineInterfaceTestCommand> ReceiverCommands=new List<LzgLineInterfaceTestCommand>();
        public List<LzgLineInterfaceTestCommand> TransmitterCommands=new List<LzgLineInterfaceTestCommand>();
    }
}
