using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    public class LzgSensorBlocksLoadAlgorithm_4_1_0_8 : ILZGComponentLoadAlgorithm
    {
        public virtual void Load(IETALReader lzgReader, LzgComponent component)
        {
            var sensorList = component as LzgSensorsList2;
            if (sensorList != null)
                Load(lzgReader, sensorList);
        }

        protected void Load(IETALReader lzgReader, LzgSensorsList2 InpOutBlockList)
        {
            var listComponentName = InpOutBlockList.ComponentName;
            foreach (var block in InpOutBlockList)
            {
                var configID = block.Id;
                var csectionsCount = lzgReader.ReadElementParameterAsInt(listComponentName, configID, 6);
                // Parameter 6 holds a section count, and each section takes five parameters. With
                // 2 sections the element count is at 21; if that count is 3, the version is at
                // 2*5+12+3 = 25.
                var elementsCount = lzgReader.ReadElementParameterAsInt(listComponentName, configID, csectionsCount * 5 + 11);
                block.SwConfVersion = (LzgSensor2.SoftwareConfVersion)lzgReader.ReadElementParameterAsInt(listComponentName, configID, csectionsCount * 5 + 12 + elementsCount);
            }
        }
    }

    /// <summary>
    /// Новое по паараметрам дискретных блоков
    /// </summary>
    public class LzgSensorBlocksLoadAlgorithm_4_1_1_2 : LzgSensorBlocksLoadAlgorithm_4_1_0_8
    {
        public override void Load(IETALReader lzgReader, LzgComponent component)
        {
            base.Load(lzgReader, component);
            var sensorList = component as LzgSensorsList2;
            if (sensorList != null)
                Load(lzgReader, sensorList);
        }

        protected new void Load(IETALReader lzgReader, LzgSensorsList2 inpOutBlockList)
        {
            string listComponentName = inpOutBlockList.ComponentName;
            foreach (var block in inpOutBlockList)
            {
                var configID = block.Id;

                // Here the section count is already multiplied by five, so 2 sections give an
                // offset of 10 and the input number is read from parameter 19.
                var csectionsCount = lzgReader.ReadElementParameterAsInt(listComponentName, configID, 6) * 5;

                var i1 = lzgReader.ReadElementParameterAsInt(listComponentName, configID, csectionsCount + 9, 1);
                // Stored numbers are shifted down by one: 3 gives 2, 0 gives -1, and any negative
                // value gives 0.
                block.Module_BinaryInputAddedNumberBlock = i1 < 0 ? 0 : i1 - 1;

                var i2 = lzgReader.ReadElementParameterAsInt(listComponentName, configID, csectionsCount + 8, 1);
                block.Module_BinaryOutputAddedNumberBlock = i2 < 0 ? 0 : i2 - 1;

                // When both numbers are negative, the count is reset to 0. Otherwise the prefix
                // increment adds one to the current AddedBlockCount and stores it, so each run on
                // the same block raises it again.
                block.AddedBlockCount = block.Module_BinaryOutputAddedNumberBlock < 0 && block.Module_BinaryInputAddedNumberBlock < 0 ? 0 : ++block.AddedBlockCount;
            }
        }
    }
}
