using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    internal class LzgServiceSignalsListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LzgServiceSignalList)component);
        }

        protected virtual void Load(IETALReader lzgReader, LzgServiceSignalList serviceSignalList)
        {
            string componentName = serviceSignalList.ComponentName;
            // The flag columns exist only if parameter 7 of element 1 is zero or above. The default
            // -1 makes a missing value count as no flags, and the result is kept on the list too.
            bool isLZGFlagsExist = serviceSignalList.IsLZGFlagsExist = lzgReader.ReadElementParameterAsInt(componentName, 1, 7, -1) >= 0;
            int count = lzgReader.GetElementsCount(componentName);
            for (int idx = 0; idx < count; idx++)
            {
                // The element number is the loop index plus one, because elements are numbered
                // from 1.
                int number = idx + 1;
                LzgServiceSignal serviceSignal = new LzgServiceSignal
                {
                    Name_Param =
                    {
                        Ru = lzgReader.ReadElementParameterAsString(componentName, number, 0, string.Empty),
                        En = lzgReader.ReadElementParameterAsString(componentName, number, 2, string.Empty)
                    },
                };
                // The flag check is made once, from element 1, and applies to every element; an
                // element that lacks a flag column gets false or an empty string for it.
                if (isLZGFlagsExist)
                {
                    serviceSignal.AllowOutputSignalisation = lzgReader.ReadElementParameterAsBool(componentName, number, 4, false);
                    serviceSignal.LogicLabelName = lzgReader.ReadElementParameterAsString(componentName, number, 5, string.Empty);
                    serviceSignal.AllowEmulation = lzgReader.ReadElementParameterAsBool(componentName, number, 6, false);
                    // Parameter 7 is also the marker checked above for element 1.
                    serviceSignal.RegisterDefault = lzgReader.ReadElementParameterAsBool(componentName, number, 7, false);
                    serviceSignal.AllowChangeRegister = lzgReader.ReadElementParameterAsBool(componentName, number, 8, false);
                    serviceSignal.OscillDefault = lzgReader.ReadElementParameterAsBool(componentName, number, 9, false);
                    serviceSignal.AllowChangeOscill = lzgReader.ReadElementParameterAsBool(componentName, number, 10, false);
                    serviceSignal.StartOscillDefault = lzgReader.ReadElementParameterAsBool(componentName, number, 11, false);
                    serviceSignal.AllowChangeStartOscill = lzgReader.ReadElementParameterAsBool(componentName, number, 12, false);
                    serviceSignal.TransferingToAsuDefault = lzgReader.ReadElementParameterAsBool(componentName, number, 13, false);
                    serviceSignal.AllowChangeTransferingToAsu = lzgReader.ReadElementParameterAsBool(componentName, number, 14, false);
                    serviceSignal.AlarmSignalisationDefault = lzgReader.ReadElementParameterAsBool(componentName, number, 15, false);
                    serviceSignal.AllowChangeAlarmSignalisation = lzgReader.ReadElementParameterAsBool(componentName, number, 16, false);
                    serviceSignal.WarningSignalisationDefault = lzgReader.ReadElementParameterAsBool(componentName, number, 17, false);
                    serviceSignal.AllowChangeWarningSignalisation = lzgReader.ReadElementParameterAsBool(componentName, number, 18, false);
                }
                serviceSignalList.Add(serviceSignal);
            }
        }
    }
    internal class LzgServiceSignalsListLoadAlgorithm_4_1_0_9 : LzgServiceSignalsListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgReader, LzgServiceSignalList serviceSignalList)
        {
            // The base pass must run first, because it creates the signals that this loop then
            // looks up by position.
            base.Load(lzgReader, serviceSignalList);

            string componentName = serviceSignalList.ComponentName;
            int elementCount = lzgReader.GetElementsCount(componentName);
            for (int idx = 0; idx < elementCount; idx++)
            {
                // Signal idx lines up with element idx + 1, because the base adds one signal per
                // element in order.
                LzgServiceSignal serviceSignal = serviceSignalList[idx];

                int paramNumber = 0;
                int keyNumber = idx + 1;
                // Parameter 0 feeds the name and parameter 1 the LCD name, both from resources.
                lzgReader.ReadElementNamedParameterFromResource(componentName, keyNumber, paramNumber, string.Empty, serviceSignal.Name_Param);
                paramNumber = 1;
                lzgReader.ReadElementNamedParameterFromResource(componentName, keyNumber, paramNumber, string.Empty, serviceSignal.LCDName_Param);
            }
        }
    }
    internal class LzgServiceSignalsLoadAlgorithm_5_0_0_2 : LzgServiceSignalsListLoadAlgorithm_4_1_0_9
    {
    }
}
