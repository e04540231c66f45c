/*
 * Loads an LzgMmsAuxSignalsList with one LzgMmsAuxSignal per section element, keys 1 to the
 * element count. The base load reads Ru from parameter 0, En from parameter 3 and the display flag
 * from parameter 2. The _4_1_0_9 override runs that load first, then passes each signal's
 * Name_Param with parameter 0 and its LCDName_Param with parameter 1 to
 * ReadElementNamedParameterFromResource.
 */
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgMmsAuxSignalsListLoadAlgorithm: ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LzgMmsAuxSignalsList)component);             
        }
        
        protected virtual void Load(IETALReader lzgLoader, LzgMmsAuxSignalsList mmsAuxSignalList)
        {
            var mmsAuxSignalListSection = mmsAuxSignalList.ComponentName;
			int count = lzgLoader.GetElementsCount( mmsAuxSignalListSection );
			foreach ( int i in Enumerable.Range( 1, count ) )
			{
				LzgMmsAuxSignal mmsAuxSignal = new LzgMmsAuxSignal();
				mmsAuxSignalList.Add( mmsAuxSignal );
                mmsAuxSignal.Name_Param.Ru = lzgLoader.ReadElementParameterAsString( mmsAuxSignalListSection, i, 0, string.Empty );
                mmsAuxSignal.Name_Param.En = lzgLoader.ReadElementParameterAsString( mmsAuxSignalListSection, i, 3, string.Empty );
				// Only an int value of exactly 1 sets AllowDisplayInARM; 0, a missing value or any
				// other number leaves it false.
				mmsAuxSignal.AllowDisplayInARM = lzgLoader.ReadElementParameterAsInt( mmsAuxSignalListSection, i, 2, 0 ) == 1;
			}
		}
	}

	class LzgMmsAuxSignalsListLoadAlgorithm_4_1_0_9 : LzgMmsAuxSignalsListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LzgMmsAuxSignalsList mmsAuxSignalList)
        {
            base.Load(lzgLoader, mmsAuxSignalList);
            var mmsAuxSignalListSection = mmsAuxSignalList.ComponentName;
            int count = lzgLoader.GetElementsCount(mmsAuxSignalListSection);
            foreach (int i in Enumerable.Range(1, count))
            {
                // Index i - 1 matches element key i to the signal the base load added, which holds
                // only if the list was empty beforehand.
                var mmsAuxSignal = mmsAuxSignalList[i - 1];
                lzgLoader.ReadElementNamedParameterFromResource(mmsAuxSignalListSection, i,
                    0, string.Empty, mmsAuxSignal.Name_Param);

                lzgLoader.ReadElementNamedParameterFromResource(mmsAuxSignalListSection, i,
                    1, string.Empty, mmsAuxSignal.LCDName_Param);
            }
        }
    }

    class LzgMmsAuxSignalsListLoadAlgorithm_5_0_0_2 : LzgMmsAuxSignalsListLoadAlgorithm_4_1_0_9
    {
    }
}
