/*
 * Debug logging through NLog, switched off by default: EnabledDebugLog is false, so both overloads
 * return without logging unless the flag is changed.
 */
using NLog;
using System;
using System.Diagnostics;

namespace Melrevio.Common
{
    public static class LogHelper
    {
        private static readonly bool EnabledDebugLog = false;

        public static void LogDebug(string msg)
        {
            if (EnabledDebugLog)
                LogManager.GetCurrentClassLogger().Debug(msg);
        }
        public static void LogDebug(string msg, params Object[] param)
        {
            if (EnabledDebugLog)
                LogManager.GetCurrentClassLogger().Debug(msg, param);
        }
    }
}
