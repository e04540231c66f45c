/*
 * Reads the ModBusCodeLibMap component into a list of LZGModbusCodeLibMapBlock entries, each
 * pairing an index with a comment, and hands them out by position.
 */
using System;
using System.Collections.Generic;

using Melrevio.CZGLib.ETAL;
using System.Globalization;

namespace Melrevio.CZGLib.LZG.Memory
{
    /// <summary>
    /// Представляет составляющую LZG-аспекта "Memory" 
    /// содержащую описание блоков памяти устройства Ethernet для обработки по протоколу ModBus.
    /// </summary>    
    [Serializable]
    public class LZGModBusCodeLibMap
        : LzgComponent
    {
        public override string ComponentName
        {
            get
            {
                return "ModBusCodeLibMap";
            }
        }

        /// <summary>
        /// Возвращает описание блока памяти по заданному индексу.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public LZGModbusCodeLibMapBlock this[int index]
        {
            get { return GetCodeBlock(index); }
        }

        readonly List<LZGModbusCodeLibMapBlock> _codeMap =
            new List<LZGModbusCodeLibMapBlock>();

        public LZGModBusCodeLibMap(LZGConfig owner)
            : base(owner)
        {
        }

        internal void Load(IETALReader lzgLoader)
        {
            // Clearing first means a repeated Load replaces the list instead of adding to it.
            _codeMap.Clear();

            int elementsCount = lzgLoader.GetElementsCount(ComponentName);

            for (int i = 0; i < elementsCount; i++)
            {
                var currentName = (i + 1).ToString(CultureInfo.InvariantCulture);
                
                // Parameter 0 is read as an integer, with 0 when it is absent.
                int index = lzgLoader.ReadElementParameterAsInt(ComponentName,
                    currentName, 0, 0);
                // The comment is parameter 2; parameter 1 is not read here. A missing comment
                // gives an empty string.
                string comment = lzgLoader.ReadElementParameterAsString(ComponentName,
                    currentName, 2, "");

                _codeMap.Add(new LZGModbusCodeLibMapBlock(index, comment));
            }
        }

        public LZGModbusCodeLibMapBlock GetCodeBlock(int index)
        {
            // A negative index throws; an index at or past the count returns null.
            if (index < 0) throw new ArgumentOutOfRangeException("index");
            return index < _codeMap.Count ? _codeMap[index] : null;
        }
    }
}
