/*
 * Converts a DSP sample counter into a DateTime. The count is scaled to milliseconds by the
 * sampling frequency and split into days, hours, minutes, seconds and milliseconds. These are
 * built into a DateTime that is shifted by a fixed tick offset plus the days, and then by a
 * correction that is also given in samples.
 */
using System;

namespace Melrevio.UUtils
{
    public static class DspHelper
    {
        public const Int32 MSecsPerDay = 86400000;

        public static DateTime SamplesDsp2Time(long countsamplesDSP, float timecorrect, int frequency)
        {
            // The int frequency is cast to uint, so a negative value wraps to a large one.
            return SamplesDsp2Time(countsamplesDSP, timecorrect, (uint) frequency);
        }

        public static DateTime SamplesDsp2Time(long countsamplesDSP, float timecorrect, uint frequency)
        {
            double mul = 50.0/frequency;

            // mul*20 equals 1000/frequency, so msecs is the sample count in milliseconds. At 1000
            // Hz, 1,500,000 samples give 1,500,000 ms, which is 0 days, 0 h, 25 min, 0 s and 0 ms.
            var msecs = (ulong) Math.Round(countsamplesDSP*mul*20);
            var days = (ushort) (msecs/(ulong) MSecsPerDay);

            var hours = (ushort) ((long) (msecs/3600000) - days*24);
            // Each smaller unit is what remains after subtracting all larger units, so hours,
            // minutes, seconds and milliseconds stay within the ranges the DateTime constructor
            // accepts.
            var minutes = (ushort) ((long) (msecs/60000) - (days*24*60 + hours*60));
            var seconds = (ushort) ((long) (msecs/1000) - (days*24*60*60 + hours*60*60 + minutes*60));
            var milliSeconds = (ushort) ((long) msecs -
                                         (days*(long) MSecsPerDay + hours*60*60*1000 + minutes*60*1000 + seconds*1000));

            var dNow = new DateTime(1, 1, 1, hours, minutes, seconds, milliSeconds);
            var dNow1 = dNow.AddTicks(630822816000000000 + (days*10000000L*(60*60*24)));
            // timecorrect is in samples and is scaled by 50/frequency with the factor of
            // 20 used above.
            dNow1 = dNow1.AddMilliseconds(timecorrect*mul*20);
            return dNow1;
        }
    }
}
