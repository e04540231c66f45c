using System.Collections.Generic;

namespace AutoUnionOscilCore.Model
{
    /// <summary>
    /// Journal of the union of oscillograms (written from its implementation <see cref="Logger"/>).
    /// </summary>
    public interface ILogger
    {
        void WriteInfo(IEnumerable<string> rows);

        void WriteLine(string msg);

        void WriteError(string errorMsg);

        void WriteError(string errorObject, string errorAction, string errorMsg);

        void WriteWarning(string errorObject, string errorAction, string errorMsg);
    }
}
