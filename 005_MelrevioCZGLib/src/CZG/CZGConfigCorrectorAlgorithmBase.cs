using System.Globalization;
using NLog;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>   CZG config corrector algorithm base. </summary>
    /// <remarks>  14.01.2025. </remarks>

    internal abstract class CzgConfigCorrectorAlgorithmBase : ICzgConfigCorrectorAlgorithm
    {
        /// <summary>   Correct. </summary>
        /// <remarks>  14.01.2025. </remarks>
        /// <param name="czgConfig">    The CZG configuration. </param>
        public abstract void Correct(ICzgConfig czgConfig);

        /// <summary>   Gets or sets the logger. </summary>
        /// <value> The logger. </value>
        public Logger Logger { get; set; }

        /// <summary>   Log error. </summary>
        /// <remarks>  14.01.2025. </remarks>
        /// <param name="message">  The message. </param>
        protected void LogError(string message)
        {
            // With no logger assigned, messages are discarded.
            if (Logger != null)
                Logger.Error(message);
        }

        /// <summary>   Log information. </summary>
        /// <remarks>  14.01.2025. </remarks>
        /// <param name="message">  The message. </param>
        protected void LogInfo(string message)
        {
            if (Logger != null)
                Logger.Info(message);
        }

        /// <summary>   Log information format. </summary>
        /// <remarks>  14.01.2025. </remarks>
        /// <param name="format">   Describes the format to use. </param>
        /// <param name="args">     A variable-length parameters list containing arguments. </param>
        protected void LogInfoFormat(string format, params object[] args)
        {
            // Formats with the current culture before logging.
            LogInfo(string.Format(CultureInfo.CurrentCulture, format, args));
        }
    }
}
