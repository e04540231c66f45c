/*
 * Loads analog sensor blocks of an LZG configuration together with their outputs. Each output is
 * built from five consecutive element parameters and resolved against lists held by the owning
 * configuration: sensor output parameters, analog input collections and optional output
 * descriptions. Version checks pick where the outputs start and whether extra fields follow them.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgSensorsList2<TBlock> : LzgBlockListBase<TBlock>
        where TBlock : LzgSensor2, new()
    {
        public LzgSensorsList2(LzgConfig2 owner, LzgBlockType2 blockType) : base(owner, blockType)
        {
        }

        protected override void LoadBlock(IETALElementReader elementReader, TBlock block)
        {
            base.LoadBlock(elementReader, block);
            LoadBlockName(elementReader, block, 0, 4);
            // Null when the block's owner chain does not lead to an LzgConfig2. Then the type-0
            // skip and the extra fields below are not applied.
            var lzgConfig2 = block.Owner.Owner as LzgConfig2;

            // for LZG version 4+
            int n = Owner.LZGVersion >= "4.0.0.1" ? 6 : 1;
            int outputParamsCount = elementReader.Parameter(n).AsInt(0); n++;

            for (int i = 0; i < outputParamsCount; i++)
            {
                var lzgSensorOutput2 = new LzgSensorOutput2();

                if (Owner.DescriptionSensorOutputsList != null)
                {
                    // Добавляем информацию о значениях РЦ для выходов
                    var lzgDescriptionSensorOutputs = Owner.DescriptionSensorOutputsList.FirstOrDefault(desc => desc.Key == block.Index + 1);
                    if (lzgDescriptionSensorOutputs != null && lzgDescriptionSensorOutputs.RCValues.Count > i)
                        lzgSensorOutput2.RCValue = lzgDescriptionSensorOutputs.RCValues[i];
                }

                //Основные параметры
                lzgSensorOutput2.Name = elementReader.Parameter(n).AsString();
                int type = elementReader.Parameter(n + 1).AsInt(0);
                // A type-0 output still uses its five parameters, so n advances, but no output is
                // added. Outputs can therefore hold fewer entries than outputParamsCount.
                if (lzgConfig2 != null && lzgConfig2.LZGVersion >= "4.0.2.0" && type == 0)
                {
                    n += 5;
                    continue;
                }
                // The type is a 1-based index into SensorOutputParametersList. A value that fails
                // the range check stops the load with LzgLoadException.
                if (!type.InRange(1, Owner.SensorOutputParametersList.Count))
                    throw new LzgLoadException(String.Format(CZGLib.Properties.Resources.LzgSensorsList2_LoadBlock_Не_найден_параметр_датчика_с_номером__0_, type));
                lzgSensorOutput2.Parameters = Owner.SensorOutputParametersList[type - 1];
                //Привязка к коэффициентам входов
                LzgSensorAnalogInputCollection item = null;
                // A 1-based input collection number. A value of 0 or one past the end leaves
                // AnalogInputs null.
                var num = elementReader.Parameter(n + 4).AsInt(0) - 1;
                if (num >= 0 && num < Owner.SensorAnalogInputCollectionList.Count)
                {
                    item = Owner.SensorAnalogInputCollectionList[num];
                }
                lzgSensorOutput2.AnalogInputs = item;
                n += 5;
                block.Outputs.Add(lzgSensorOutput2);
            }

            // для LZG версии 4.1.1.2 добавляются новые параметры
            if (lzgConfig2?.LZGVersion >= "4.1.1.2" && lzgConfig2?.LZGVersion < "5.0.0.0")
            {
                // These positions assume the count at parameter 6. With 2 outputs, 5×2+7 = 17
                // holds the flag and 18 holds the input block number. Skipped type-0 outputs still
                // count, because each of them also took five parameters.
                block.IsTwflSensor = elementReader.ParameterAsInt(5 * outputParamsCount + 7) == 11; // флаг ТВФЛ модуля
                block.Type = LzgSensor2.TypeSensor.LF; // тип датчика
                block.InputBlockNumber = elementReader.ParameterAsInt(5 * outputParamsCount + 8); // номер входного блока
            }
        }
    }

    [Serializable]
    public class LzgSensorsList2 : LzgSensorsList2<LzgSensor2>
    {
        public LzgSensorsList2(LzgConfig2 owner) : base(owner, LzgBlockType2.Module_AnalogInput)
        {
        }
    }
}
