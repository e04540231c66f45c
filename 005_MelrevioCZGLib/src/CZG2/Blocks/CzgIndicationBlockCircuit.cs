/*
 * Models one LED of an indication block, with a colour parameter that defaults to red. It maps the
 * flat Index onto the LZG indication block's columns by adding up each column's LedsCount. That
 * mapping gives the column name and the 1-based position used in GetPath. Through the block's
 * operational key, it also finds the linked receive circuit among the "VInput_OpKeys" virtual
 * input blocks, which hold 16 circuits each.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Сигнальный элемент блока индикации
    /// </summary>
    [Serializable]
    public class CzgIndicationBlockCircuit : CzgDigitalOutputBlockCircuit, IClientSignal
    {
        /// <summary>
        /// Цвет
        /// </summary>
        public ICzgParameter<IndicationBlockLedColor> LedColor_Param { get; private set; }

        /// <summary>
        /// Цвет
        /// </summary>
        public IndicationBlockLedColor LedColor
        {
            get { return GetCzgParameterValue(LedColor_Param); }
            set { SetCzgParameterValue(LedColor_Param, value); }
        }

        public string ColumnName
        {
            get
            {
                // ind counts the LEDs in all columns before the one being checked.
                var ind = 0;
                var indBlock = Owner.LzgBlock as LzgIndicationBlock;

                if (indBlock == null)
                    return string.Empty;

                LzgIndicationBlockColumn column = null;

                // The first column whose cumulative LED count exceeds Index holds this LED. For
                // columns of 4 and 6 LEDs and Index 5, the first check is 4 > 5, which fails, so
                // ind becomes 4. The second check is 10 > 5, so the LED is in the second column.
                foreach (var lzgIndicationBlockColumn in indBlock.Columns)
                {
                    if (lzgIndicationBlockColumn.LedsCount + ind > Index)
                    {
                        column = lzgIndicationBlockColumn;
                        break;
                    }

                    ind += lzgIndicationBlockColumn.LedsCount;
                }
                
                // The result is empty when Index is past the last LED of every column.
                return column != null 
                    ? new CzgIndicationBlock(indBlock).GetLedColumnName(column.Index)
                    : string.Empty;

            }
        }

        public int IndexInTheColumn
        {
            get
            {
                var ind = 0;
                var indBlock = Owner.LzgBlock as LzgIndicationBlock;
                // If the owner is not an indication block, or Index is past every column, the
                // result stays 0.
                LzgIndicationBlockColumns columnsList = indBlock != null ? indBlock.Columns : null;
                int index = 0;

                if (columnsList != null)
                {
                    foreach (var lzgIndicationBlockColumn in columnsList)
                    {
                        if (ind + lzgIndicationBlockColumn.LedsCount > Index)
                        {
                            // This is the offset inside the found column. For columns of 4 and 6
                            // LEDs and Index 5, it is 5 - 4 = 1.
                            index = Index - ind;
                            break;
                        }

                        ind += lzgIndicationBlockColumn.LedsCount;
                    }
                }

                return index;
            }
        }


        #region Constructor

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public CzgIndicationBlockCircuit()
        {
            LedColor_Param = this.CreateCzgParameter<IndicationBlockLedColor>(IndicationBlockLedColor.Red);
        }

        #endregion

        public override Type SignalType
        {
            get { return typeof (CzgIndicationBlockCircuit); }
        }

        #region Implementation of IClientSignal

        int IClientSignal.Index
        {
            // This index is the position within the owning block, unlike the digital input base
            // class, which uses the configuration-wide real input list.
            get { return Owner.IndexOf(this); }
        }

        #endregion

        /// <summary>
        /// Получить входной элемент, к которму привязан текущий 
        /// </summary>
        public CzgReceptBlockCircuit2 GetReceptBlockCircuit
        {
            get
            {
                // Returns null when the owner chain up to the configuration is incomplete.
                if (Owner?.Owner?.Owner == null) return null;
                var config = Owner.Owner.Owner;
                var indBlock = Owner.LzgBlock as LzgIndicationBlock;

                // OperationalKey is 1-based, and 0 means no key. A key number above the list count
                // also yields null.
                if (indBlock == null || indBlock.OperationalKey == 0 || config.LZGConfig.OperationalKeysList.Count < indBlock.OperationalKey)
                    return null;

                var opKey = config.LZGConfig.OperationalKeysList[indBlock.OperationalKey - 1];
                int start = 0;

                // opKey.Column is 1-based, so start sums the LEDs of the columns before it. For
                // columns of 4 and 6 and Column 3, start is 10, and a Count of 8 gives end 18.
                for (int i = 0; i < opKey.Column - 1; i++)
                {
                    start += indBlock.Columns[i].LedsCount;
                }

                int end = start + opKey.Count;

                if (Index >= start && Index < end)
                {
                    int index = Index - start;
                    // Sorting by Name fixes which block serves each group of 16 keyed LEDs.
                    var opkeysBlocks = config.BlockList.Where(x => x.LzgName.Equals("VInput_OpKeys")).OrderBy(x => x.Name).ToList();

                    if (opkeysBlocks.Any())
                    {
                        // An offset of 20 selects block 1, circuit 4. If there are too few blocks,
                        // the result is null.
                        var idx = index / 16;
                        var block = opkeysBlocks.Count > idx
                         ? opkeysBlocks[idx]
                        : null;

                        if (block != null)
                            return ((CzgVirtualInputsBlock) block).Circuits[index % 16];
                    }
                }

                return null;
            }
        }

        #region Overrides of CzgBlockCircuit2

        public override string GetPath()
        {
            // IndexInTheColumn is 0-based, so 1 is added for display.
            return string.Concat(Owner.GetPath(), " ", ColumnName, Features.PathSeparationSymbol, (IndexInTheColumn + 1) + " " + Name);
        }

        #endregion
        
        public override string GroupName
        {
            get { return Resources.IEC61850DataImporter_LED_Status; }
        }
    }
}
