/*
 * Finds a free file name by numbering it, and edits access rules on a directory or file. Each
 * access method reads the current security descriptor, adds or removes one rule, and writes the
 * descriptor back, so failures from the Windows security calls reach the caller.
 */
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Melrevio.Common
{
    public static class FilesHelper
    {
        /// <summary>
        /// Tries the name itself, then inserts "_(1)", "_(2)" and so on before the extension until
        /// it finds a path that does not exist. For example, with report.txt and report_(1).txt
        /// present, the result is report_(2).txt in the same folder. Returns false with an empty
        /// result only if every counter up to int.MaxValue is taken. Only existence is checked; no
        /// file is created.
        /// </summary>
        public static bool TryGetFileName(string fileName, out string result)
        {
            var counter = 0;

            var dir = Path.GetDirectoryName(fileName);
            var filenameNoExt = Path.GetFileNameWithoutExtension(fileName);
            var ext = Path.GetExtension(fileName);

            result = string.Empty;
            string tmpFilenameNoExt;
            while (true)
            {
                tmpFilenameNoExt = filenameNoExt;
                if (counter > 0) tmpFilenameNoExt += $"_({counter})";
                tmpFilenameNoExt = Path.Combine(dir, tmpFilenameNoExt + ext);

                if (!File.Exists(tmpFilenameNoExt))
                {
                    break;
                }

                if (counter == int.MaxValue) return false;
                counter++;
            }

            result = tmpFilenameNoExt;
            return true;
        }

        /// <summary>
        /// Grants Everyone (the world SID) full control of the directory, inherited by subfolders
        /// and files; NoPropagateInherit limits the inheritance to direct children. Always returns
        /// true, because failures throw instead.
        /// </summary>
        public static bool GrantAccess(string dirPath)
        {
            DirectoryInfo dInfo = new DirectoryInfo(dirPath);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();

            //С такой привелегией можно найти пользователя
            FileSystemAccessRule accessRule = new FileSystemAccessRule(
                new SecurityIdentifier(WellKnownSidType.WorldSid, null)
                , FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.NoPropagateInherit,
                AccessControlType.Allow);

            dSecurity.AddAccessRule(accessRule);
            dInfo.SetAccessControl(dSecurity);
            return true;
        }

        public static void AddFileSecurity(string fileName, string account, FileSystemRights rights, AccessControlType controlType)
        {
            FileSecurity fSecurity = File.GetAccessControl(fileName);
            fSecurity.AddAccessRule(new FileSystemAccessRule(account, rights, controlType));
            File.SetAccessControl(fileName, fSecurity);
        }

        /// <summary>
        /// Removes only the given rights from rules that match the account and control type.
        /// </summary>
        public static void RemoveFileSecurity(string fileName, string account, FileSystemRights rights, AccessControlType controlType)
        {
            FileSecurity fSecurity = File.GetAccessControl(fileName);
            fSecurity.RemoveAccessRule(new FileSystemAccessRule(account, rights, controlType));
            File.SetAccessControl(fileName, fSecurity);
        }
    }
}
