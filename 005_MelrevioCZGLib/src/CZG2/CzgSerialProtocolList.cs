/*
 * Holds the serial protocol entries under the component name "SerialProtocols" and raises
 * SerialProtocolChanged after each Add or Remove made through this class. The constructor
 * registers the list as the owner's SerialProtocols and seeds one entry per IEC 103 or Modbus RTU
 * program protocol. It then points free serial interfaces at the Modbus RTU entry.
 * CorrectModbusRtuClientIndexes rewrites the interface masks of Modbus RTU clients after an index
 * is removed, using the two bit helpers.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    [Serializable]
    public class CzgSerialProtocolList : CzgElementListComponent2<CzgSerialProtocol>
    {
        public const string _ComponentName = "SerialProtocols";
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public LzgProgramProtocol[] AllowedUseInTimeSync
        {
            // Keeps list order and may repeat a program protocol that backs several entries.
            get { return this.Where(p => p.LzgProgramProtocol.IsModbusRTU || p.LzgProgramProtocol.IsIec103Secondary).Select(x => x.LzgProgramProtocol).ToArray(); }
        }

        /// <summary>
        /// The attribute keeps event handlers out of serialization of this serializable list.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SerialProtocolChanged;

        public CzgSerialProtocolList(CzgConfig2 owner)
            : base(owner)
        {
            // Without an owner or an LZG configuration, the list stays unseeded and is not
            // registered with the owner.
            if (owner == null || owner.LZGConfig == null) return;

            owner.SerialProtocols = this;
            var lzgProgramProtocols = owner.LZGConfig.ProgramProtocols.Where(protocol => protocol.IsIec103 || protocol.IsModbusRTU).ToList();

            foreach (var lzgProgramProtocol in lzgProgramProtocols)
            {
                // Only Modbus RTU entries start enabled; this assignment runs after the entry's
                // constructor.
                this.Add(new CzgSerialProtocol(lzgProgramProtocol, 0) { Enabled = lzgProgramProtocol.IsModbusRTU });
                if (!lzgProgramProtocol.IsModbusRTU) continue;

                foreach (var czgInterface in owner.InterfaceList)
                {
                    if (czgInterface.IsEthernet || czgInterface.SerialProtocolIndex > 0) continue;
                    // Count after the Add is the new entry's position counted from 1 when the list
                    // started empty, e.g. an IEC 103 entry then a Modbus RTU entry gives 2.
                    // Ethernet interfaces and those already pointing somewhere (index above 0) are
                    // left alone, so the first Modbus RTU entry claims every free interface.
                    czgInterface.SerialProtocolIndex = Count;
                }
            }
        }
        public void Add(CzgSerialProtocol serialProtocol)
        {
            base.Add(serialProtocol);
            var temp = SerialProtocolChanged;
            if (temp != null) SerialProtocolChanged(this, EventArgs.Empty);
        }

        public void Remove(CzgSerialProtocol serialProtocol)
        {
            base.Remove(serialProtocol);
            var temp = SerialProtocolChanged;
            if (temp != null) SerialProtocolChanged(this, EventArgs.Empty);
        }
        public void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Ищет только те протоколы, которые поддерживают множественные клиенты, меняет параметр Interface в БЭ
        /// </summary>
        /// <param name="deletedIndex">В случае, если каким-то образом удалили индекс ниже, чем выбран в интерфейсе(-ax) данного протокола. Меняем выбранный индекс в каждом из его параметров.</param>
        public void CorrectModbusRtuClientIndexes(int deletedIndex)
        {
            foreach (var czgSerialProtocol in Owner.SerialProtocols.Where(p => p.LzgProgramProtocol.IsModbusRTUClient))
            {
                var parameterFromC6x = czgSerialProtocol.AdditionalParameters.FirstOrDefault();
                if (parameterFromC6x == null || parameterFromC6x.Value == null) continue;
                // The first additional parameter must carry a flag-set limit, or this cast throws.
                var masksLimit = (LzgLimitFlagsSet) parameterFromC6x.Limit;
                var newValue = masksLimit.GetMaskByStringValue(parameterFromC6x.Value.ToString());
                var selectedIndexes = GetSetBitIndexesLong(newValue);

                // Masks with no bits set, or with only bits below the deleted index, need no
                // change.
                if (selectedIndexes.IsEmpty() || selectedIndexes.All(x => x < deletedIndex)) continue;

                // The bit equal to the deleted index is dropped and higher bits move down by one,
                // e.g. bits {1,3,4} with index 3 deleted become {1,3}, which is mask 10.
                var maskTemp = GetMaskFromIndexes(selectedIndexes.Select(index => index == deletedIndex ? -1 : (index > deletedIndex ? index - 1 : index)).Where(index => index >= 0));
                parameterFromC6x.Value = masksLimit.GetStringValueByMask(maskTemp);
            }
        }

        private int[] GetSetBitIndexesLong(ulong mask)
        {
            var indexesList = new System.Collections.Generic.List<int>();
            // Collects set bit positions from 0 to 63 in ascending order, e.g. mask 10 gives
            // [1,3].
            for (var i = 0; i < 64; i++)
            {
                if ((mask & (1UL << i)) != 0) indexesList.Add(i);
            }
            return indexesList.ToArray();
        }

        private ulong GetMaskFromIndexes(System.Collections.Generic.IEnumerable<int> indexes)
        {
            ulong mask = 0;
            foreach (var index in indexes)
            {
                if (index >= 0 && index < 64) mask |= 1UL << index;
            }
            return mask;
        }
    }
}
