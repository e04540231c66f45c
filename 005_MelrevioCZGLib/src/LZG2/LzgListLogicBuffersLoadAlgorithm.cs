/*
 * Builds an LzgListLogicBuffers from a section whose elements, keyed from 1, map by position to
 * LzgLogicBufferType values, so key 1 becomes type 0. Each element gives the maximum word count at
 * parameter 7, a subbuffer count at parameter 8 and that many subbuffer indexes from parameter 9
 * on. The _4_1_0_9 override does not call the base load; it repeats the loop, creates an
 * LzgSwitchingDevicesLogicBuffer for the switch-devices type and reads names via
 * ReadElementNamedParameterFromResource. A second pass then fills those buffers' Bits from their
 * own section.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.LZG2
{
    class LzgListLogicBuffersLoadAlgorithm: ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LzgListLogicBuffers)component);              
        }
        
        protected virtual void Load(IETALReader lzgLoader, LzgListLogicBuffers logicBufferList)
        {
            var logicBufferSection = logicBufferList.ComponentName;
			// A missing section leaves the existing list untouched; the list is cleared and
			// rebuilt only when the section exists.
			if ( !lzgLoader.SectionExists( logicBufferSection ) ) return;
			// The count is capped at the largest enum value plus one, so elements beyond the
			// defined buffer types are ignored. For example, a largest value of 3 and 6 elements
			// loads 4 buffers.
			var num_LogicBuffers = Math.Min( lzgLoader.GetElementsCount( logicBufferSection ), Enum.GetValues( typeof( LzgLogicBufferType ) ).Cast<int>().Max() + 1 );
			logicBufferList.Clear();
			for ( int i = 1; i <= num_LogicBuffers; ++i )
			{
				LzgLogicBuffer logicBuffer = new LzgLogicBuffer();
				logicBuffer.LzgLogicBufferType = (LzgLogicBufferType)( i - 1 );
				logicBuffer.MaximumWordsInBuffer = lzgLoader.ReadElementParameterAsInt( logicBufferSection, i, 7, -1 );
				// A missing count gives -1, which skips the subbuffer loop.
				int num_Subbuffers = lzgLoader.ReadElementParameterAsInt( logicBufferSection, i, 8, -1 );
				for ( int j = 0; j < num_Subbuffers; ++j )
				{
					// Subbuffer j sits at parameter 9 + j, so a count of 3 reads parameters 9, 10
					// and 11.
					int subbufIndex = lzgLoader.ReadElementParameterAsInt( logicBufferSection, i, 9 + j, -1 );
					LzgSubbuffer subbuf = new LzgSubbuffer( subbufIndex );
					logicBuffer.Subbufers.Add( subbuf );
				}
				logicBufferList.Add( logicBuffer );
			}
		}
	}

    class LzgListLogicBuffersLoadAlgorithm_4_1_0_9 : LzgListLogicBuffersLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LzgListLogicBuffers logicBufferList)
        {
            var logicBufferSection = logicBufferList.ComponentName;
            if (!lzgLoader.SectionExists(logicBufferSection)) return;
            var num_LogicBuffers = Math.Min(lzgLoader.GetElementsCount(logicBufferSection), Enum.GetValues(typeof(LzgLogicBufferType)).Cast<int>().Max() + 1);
            logicBufferList.Clear();
            for (int i = 1; i <= num_LogicBuffers; ++i)
            {
                LzgLogicBufferType buffType = (LzgLogicBufferType)(i - 1);
                LzgLogicBuffer logicBuffer;
                switch (buffType)
                {
                    case LzgLogicBufferType.SwitchDevicesBuffer:
                        logicBuffer = new LzgSwitchingDevicesLogicBuffer();
                        break;
                    default: logicBuffer = new LzgLogicBuffer(); break;
                }

                logicBuffer.LzgLogicBufferType = buffType;
                logicBuffer.MaximumWordsInBuffer = lzgLoader.ReadElementParameterAsInt(logicBufferSection, i, 7, -1);
                lzgLoader.ReadElementNamedParameterFromResource(logicBufferSection, i, 0, string.Empty, logicBuffer.Name_Param);
                int num_Subbuffers = lzgLoader.ReadElementParameterAsInt(logicBufferSection, i, 8, -1);
                for (int j = 0; j < num_Subbuffers; ++j)
                {
                    int subbufIndex = lzgLoader.ReadElementParameterAsInt(logicBufferSection, i, 9 + j, -1);
                    LzgSubbuffer subbuf = new LzgSubbuffer(subbufIndex);
                    logicBuffer.Subbufers.Add(subbuf);
                }
                logicBufferList.Add(logicBuffer);
            }

            // This pass runs only after the whole list is built and finds switching-device buffers
            // by their type.
            for (int i = 1; i <= num_LogicBuffers; ++i)
            {
                var logicBuffer = logicBufferList[i - 1];
                switch (logicBuffer.LzgLogicBufferType)
                {
                    case LzgLogicBufferType.SwitchDevicesBuffer:
                        // The as cast yields null for a buffer of another class, and the callee
                        // returns early on null.
                        LoadSwitchControlLogicBuffer(lzgLoader, logicBuffer as LzgSwitchingDevicesLogicBuffer);
                        break;
                }
            }
        }

        protected virtual void LoadSwitchControlLogicBuffer(IETALReader lzgLoader, LzgSwitchingDevicesLogicBuffer buffer)
        {
            if (buffer == null) return;
            var logicBufferSection = buffer.ComponentName;
            if (!lzgLoader.SectionExists(logicBufferSection)) return;
            var bitscnt = lzgLoader.ReadElementParameterAsInt(logicBufferSection, "BitsCount", 0, 0);

            var count = lzgLoader.GetElementsCount(logicBufferSection);
            // Keys 1 through count - 1 are read; for example, a count of 5 reads keys 1 to 4. Each
            // key gives an enabled flag at parameter 0 and the Ru and En names at parameters 1 and
            // 2.
            for (int i = 1; i < count; i++)
            {
                var enabled = lzgLoader.ReadElementParameterAsBool(logicBufferSection, i, 0, false);
                var ru = lzgLoader.ReadElementParameterAsString(logicBufferSection, i, 1, string.Empty);
                var en = lzgLoader.ReadElementParameterAsString(logicBufferSection, i, 2, string.Empty);
                var param = new LZGLangStringParameter(ru, en, en);

                buffer.Bits.Add(new System.Collections.Generic.KeyValuePair<bool, LZGLangStringParameter>(enabled, param));
            }
        }
    }

    class LzgListLogicBuffersLoadAlgorithm_5_0_0_2 : LzgListLogicBuffersLoadAlgorithm_4_1_0_9
    {
    }
}
