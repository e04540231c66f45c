/*
 * Loads an LzgKeyboardEventList with one LzgKeyboardEvent per section element, keys 1 to the
 * element count, taking Ru from parameter 0 and En from parameter 1. The _4_1_0_9 override runs
 * this load first and then hands each event's Name_Param to ReadElementNamedParameterFromResource.
 * _5_0_0_2 inherits it.
 */
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgKeyboardEventsListLoadAlgorithm: ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LzgKeyboardEventList)component);          
        }
        
        protected virtual void Load(IETALReader lzgLoader, LzgKeyboardEventList keyboardEventList)
        {
            var keyboardEventSection = keyboardEventList.ComponentName;
			int count = lzgLoader.GetElementsCount( keyboardEventSection );
			for ( int i = 1; i <= count; ++i ) 
			{
				LzgKeyboardEvent keyboardEvent = new LzgKeyboardEvent();
				// The event is added to the list before its name is set, so Name_Param is filled
				// in place on the listed object.
				keyboardEventList.Add( keyboardEvent );
				keyboardEvent.Name_Param.Ru = lzgLoader.ReadElementParameterAsString( keyboardEventSection, i, 0, string.Empty );
                keyboardEvent.Name_Param.En = lzgLoader.ReadElementParameterAsString(keyboardEventSection, i, 1, string.Empty);
			}
		}

	}

    class LzgKeyboardEventsListLoadAlgorithm_4_1_0_9 : LzgKeyboardEventsListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LzgKeyboardEventList keyboardEventList)
        {
            base.Load(lzgLoader, keyboardEventList);
            var keyboardEventSection = keyboardEventList.ComponentName;
            int count = lzgLoader.GetElementsCount(keyboardEventSection);
            foreach (int i in Enumerable.Range(1, count))
            {
                // keyboardEventList[i - 1] maps element key i to the event the base load added for
                // it, which holds only if the list started empty.
                lzgLoader.ReadElementNamedParameterFromResource(keyboardEventSection, i,
                    0, string.Empty, keyboardEventList[i - 1].Name_Param);
            }
        }
    }

	class LzgKeyboardEventsListLoadAlgorithm_5_0_0_2 : LzgKeyboardEventsListLoadAlgorithm_4_1_0_9
    {
    }
}
