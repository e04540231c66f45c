/*
 * Registers this executable under the current user's classes as the handler that opens config
 * files, points each config extension at it, and tells the shell associations changed; also tests
 * whether a file name has one of those extensions.
 */
namespace Melrevio.CZGGenerator
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Syrotec.AltFXtension;
    using Melrevio.CZGGenerator.Win32;
    using Melrevio.CZGLib;
    using Microsoft.Win32;

    static class Utils
    {
        public static void CheckFilesAssociation()
        {
            // CreateSubKey opens an existing key, so repeated calls overwrite the values instead
            // of failing.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"{0}\shell\open\command".ToFormat(@"software\classes\Melrevio.CZGGenerator.exe"));
            // The shell replaces %1 with the opened file's path; the quotes keep paths containing
            // spaces whole.
            key.SetValue("", string.Format("\"{0}\" \"%1\"", Application.ExecutablePath), RegistryValueKind.String);

            foreach (string fileExtention in ConfigFileExtentions)
            {
                RegistryKey key2 = Registry.CurrentUser.CreateSubKey(@"software\classes\" + fileExtention);
                key2.SetValue("", "Melrevio.CZGGenerator.exe", RegistryValueKind.String);
            }

            // Makes the shell pick up the new associations without a restart.
            Shell32.SHChangeNotify(Shell32.HChangeNotifyEventID.SHCNE_ASSOCCHANGED, Shell32.HChangeNotifyFlags.SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
        }

        public static bool FileIsConfig(string fileName)
        {
            // Comparison ignores case, so upper- and lower-case extensions both match.
            return ConfigFileExtentions.Any(ext => string.Compare(Path.GetExtension(fileName), ext, true) == 0);
        }

        public static IEnumerable<string> ConfigFileExtentions
        {
            get 
            {
                return new[]
                {
                    Features.CzgFileExtension,
                    Features.ArhFileExtension
                };
            }
        }
    }
}
