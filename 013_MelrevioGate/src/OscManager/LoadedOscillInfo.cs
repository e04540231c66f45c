/*
 * Stores, for each terminal hash, a map of oscillogram entries as encrypted text files in level-1
 * hidden isolated storage. Each file holds semicolon-separated fields: the hash, then keys
 * alternating with values, where each value is a date hash and a file name joined by the path
 * separation symbol. Reading scans the files and returns the first one whose first field matches
 * the hash. Writing builds the same text again and replaces the file named in the record.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Melrevio.CZGLib;
using Melrevio.Common;

namespace Melrevio.Gate.OscManager
{
    public class LoadedOscillInfo
    {
        private string _separatorChar = ";";
        private int _paramsCount = 2;

        public OscillInfo ReadLoadedOscillInfo(string terminalInfoHash)
        {
            using (IsolatedStorageFile isoStore = Common.Common.GetIsolatedStorageFile())
            {
                var files = HiddenStorage.GetFileNamesByLevel(isoStore, 1, "*").ToList();

                foreach (string f in files.Where(f => !string.IsNullOrEmpty(HiddenStorage.ReadText(isoStore, f))))
                {
                    string fileVal = Common.Cryptography.Decrypt(HiddenStorage.ReadText(isoStore, f), "");

                    // Files whose content does not decrypt are skipped.
                    if (fileVal == null)
                        continue;

                    List<string> parsedFile = new List<string>(fileVal.Split(new[] { _separatorChar }, System.StringSplitOptions.RemoveEmptyEntries));

                    if (terminalInfoHash.Equals(parsedFile[0]))
                    {
                        // Removing the hash leaves the list alternating key, value, which is the
                        // layout GetDictionaryFromList expects.
                        parsedFile.RemoveAt(0);
                        return new OscillInfo { TerminalInfoHash = terminalInfoHash, FileName = Path.GetFileName(f), OscillPathsList = GetDictionaryFromList(parsedFile) };
                    }
                }
            }
            return null;
        }

        public void OverwriteLoadedOscillInfo(OscillInfo oscillInfo)
        {
            using (IsolatedStorageFile isoStore = Common.Common.GetIsolatedStorageFile())
            {
                string osciDir = HiddenStorage.GetDirByLevel(isoStore, 1, HiddenStorage.HStorageOpenMode.CreateDirAndOpen);
                // A record with no file name gets a new GUID name, so a record that was read back
                // keeps writing to its own file.
                string oscFilePath = osciDir + (string.IsNullOrEmpty(oscillInfo.FileName) ? System.Guid.NewGuid().ToString() : oscillInfo.FileName);
                var oscListStr = oscillInfo.TerminalInfoHash + _separatorChar + string.Join(_separatorChar, GetFromDictionaryList(oscillInfo.OscillPathsList));
                HiddenStorage.WriteText(isoStore, oscFilePath, Common.Cryptography.Encrypt(oscListStr, ""));
            }
        }

        public Dictionary<string, OscillParams> CheckLoadedOscillPathsList(List<string> oscFileNames, Dictionary<string, OscillParams> oscillPathsList)
        {
            // The keys are copied into a list before removal, because the dictionary cannot change
            // while its keys are being enumerated. The same dictionary is returned, changed in
            // place.
            if (oscillPathsList.Any()) Enumerable.ToList(oscillPathsList.Keys.Except(oscFileNames)).ForEach(a => oscillPathsList.Remove(a));
            return oscillPathsList;
        }

        private IEnumerable<string> GetFromDictionaryList(Dictionary<string, OscillParams> oscillPathList)
        {
            // Each entry gives two fields: for example, key k with DateHash d and FileName f
            // yields "k;d", followed by the symbol, then "f".
            return oscillPathList.Select(o => o.Key + _separatorChar + o.Value.DateHash + Features.PathSeparationSymbol + o.Value.FileName).ToList();
        }

        private Dictionary<string, OscillParams> GetDictionaryFromList(IList<string> list)
        {
            Dictionary<string, OscillParams> dictionary = new Dictionary<string, OscillParams>();
            foreach (string keyS in list.Where((x, i) => i % 2 == 0))
            {
                int val = list.IndexOf(keyS) + 1;

                string[] par = list[val].Split(new[] { Features.PathSeparationSymbol }, System.StringSplitOptions.RemoveEmptyEntries);

                // Values that do not split into exactly two parts are dropped.
                if (par.Length == _paramsCount)
                    dictionary.Add(keyS, new OscillParams() { DateHash = par[0], FileName = par[1] });
            }
            return dictionary;
        }
    }
}
