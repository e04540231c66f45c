using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    internal class LzgCabinetElementListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LzgCabinetElementList)component);
        }

        protected virtual void Load(IETALReader lzgLoader, LzgCabinetElementList cabinetElementList)
        {
            string componentName = cabinetElementList.ComponentName;
            int elementCount = lzgLoader.GetElementsCount(componentName);
            for (int idx = 0; idx < elementCount; idx++)
            {
                // Element numbers start at 1 while the loop index starts at 0.
                int elementNumber = idx + 1;
                LzgCabinetElement cabinetElement = new LzgCabinetElement();
                cabinetElementList.Add(cabinetElement);
                cabinetElement.Name_Param.Ru = lzgLoader.ReadElementParameterAsString(componentName, elementNumber, 0, string.Empty);
                cabinetElement.FactoryCode = lzgLoader.ReadElementParameterAsString(componentName, elementNumber, 1, string.Empty);
                int stateCount = lzgLoader.ReadElementParameterAsInt(componentName, elementNumber, 2, 0);
                int paramIdx = 3;
                for (int stateIdx = 0; stateIdx < stateCount; stateIdx++)
                {
                    cabinetElement.AddState(lzgLoader.ReadElementParameterAsString(componentName, elementNumber, paramIdx++, string.Empty));
                }
                // paramIdx now points just past the last state: with 2 states, these sit at 3 and
                // 4, so the English name is parameter 5.
                cabinetElement.Name_Param.En = lzgLoader.ReadElementParameterAsString(componentName, elementNumber, paramIdx, string.Empty);
            }
        }
    }
    internal class LzgCabinetElementListLoadAlgorithm_4_1_0_9 : LzgCabinetElementListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LzgCabinetElementList cabinetElementList)
        {
            base.Load(lzgLoader, cabinetElementList);
            string componentName = cabinetElementList.ComponentName;
            int elementCount = lzgLoader.GetElementsCount(componentName);
            for (int idx = 0; idx < elementCount; idx++)
            {
                // Elements are matched to the base pass by position, which holds because the base
                // adds exactly one element per counted element.
                LzgCabinetElement cabinetElement = cabinetElementList[idx];
                int elementNumber = idx + 1;
                lzgLoader.ReadElementNamedParameterFromResource(componentName, elementNumber, 0, string.Empty, cabinetElement.Name);
                lzgLoader.ReadElementNamedParameterFromResource(componentName, elementNumber, 1, string.Empty, cabinetElement.FactoryCode);
                int stateCount = lzgLoader.ReadElementParameterAsInt(componentName, elementNumber, 2, 0);
                int paramIdx = 3;
                for (int stateIdx = 0; stateIdx < stateCount; stateIdx++)
                {
                    // The state count is read from the same parameter as in the base pass, so each
                    // index has a matching state.
                    LzgCabinetElementState state = cabinetElement.AvailableStates[stateIdx];
                    lzgLoader.ReadElementNamedParameterFromResource(componentName, elementNumber, paramIdx++, string.Empty, state.Name);
                }
            }
        }
    }
    internal class LzgCabinetElementListLoadAlgorithm_5_0_0_2 : LzgCabinetElementListLoadAlgorithm_4_1_0_9
    {
    }
}
