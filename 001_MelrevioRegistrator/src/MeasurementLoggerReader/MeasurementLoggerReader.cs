/*
 * Keeps one MeasurementLogFile per journal name and reads them all from a single directory. The
 * constructor only creates the objects, so LoadJournals must be called before any journal data is
 * available.
 */
using System.Collections.Generic;
using System.IO;

namespace Melrevio.Registrator.MeasurementLoggerReader
{
    public class MeasurementLoggerReader
    {
        /// <summary>
        /// Массив данных из каждого журнала
        /// </summary>
        public readonly MeasurementLogFile[] Journals;
        private string _path;

        public MeasurementLoggerReader(IList<string> JournalsNames, string path)
        {
            // Only the directory part of path is kept, and each journal's FileName is combined
            // with it when loading.
            _path = Path.GetDirectoryName(path);
            Journals = new MeasurementLogFile[JournalsNames.Count];
            for (int i = 0; i < Journals.Length; i++)
                Journals[i] = new MeasurementLogFile(JournalsNames[i]);
        }

        public void LoadJournals()
        {
            foreach (var journal in Journals)
                journal.Load(Path.Combine(_path, journal.FileName));
        }
    }
}
