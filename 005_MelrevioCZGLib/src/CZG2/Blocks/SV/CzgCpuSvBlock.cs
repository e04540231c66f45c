using System;
using System.Collections.Generic;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks.SV
{
    // Блок "Коммуникационный" SV модуля НКУ
    [Serializable]
    public class CzgCpuSvBlock : CzgSvBlock
    {
        public CzgCpuSvBlock(LzgSensor2 lzgBlock)
            : base(lzgBlock)
        {
        }

        // Метод возвращает имена ASDU блока вместе с ID потока SMV
        public override List<string> GetDataSetNames()
        {
            List<string> result = new List<string>();
            for (int i = 0; i < ASDUs.Count; i++)
            {
                CzgSvBlockASDU asdu = ASDUs[i];
                // Names are numbered from 1 by position, so an ASDU with no SVID gives a name like
                // "ASDU2_".
                result.Add(string.Format("ASDU{0}_{1}", i + 1, asdu.SVID != null ? asdu.SVID.SMV_ID : string.Empty));
            }
            return result;
        }
    }
}
