/*
 * Checks whether a directory path fits a pattern of plain names and '_'-joined date templates, and
 * reads a date out of the segments where the path and the pattern differ. Both methods split paths
 * on the platform directory separator, then split template segments on '_'. The check only needs
 * the date parts to be integers, while the extraction maps "yyyy", "MM" and "dd" parts to a
 * DateTime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melrevio.Common
{
    public static class DateTimeDirectory
    {

        /// <summary>
        /// Test on identical directories ignoring templates length 2 or 4
        /// </summary>
        /// <param name="templates"> templates = {"yyyy", "MM", "dd"} </param>
        /// <param name="dirTemplate"> dirTemplate = "yyyy_MM_dd\\yyyy_MM_dd\\yyyy_MM_dd" </param>
        /// <param name="dirOrigin"> dirOrigin = "2012_10_20\\2012_1_01\\2012_10_2" </param>
        public static bool IsIdenticDirectoryWithoutTemplate(string[] templates, string dirTemplate, string dirOrigin)
        {
            // Empty entries are dropped, so a trailing or doubled separator adds no segment.
            string[] dirTemplateStrs = dirTemplate.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            string[] dirOriginStrs = dirOrigin.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);

            if (dirTemplateStrs.Length != dirOriginStrs.Length) return false;

            for (int i = 0; i < dirTemplateStrs.Length; i++)
            {
                // A segment is a template if it equals one whole entry of templates (as the Gate
                // passes them, e.g. "yyyy_MM_dd") or each of its '_' parts does (e.g. "yyyy", "MM").
                // Otherwise it must match the origin segment exactly.
                if (templates.Contains(dirTemplateStrs[i]) || dirTemplateStrs[i].Split(new[] { '_' }).All(part => templates.Contains(part)))
                {
                    // The template and origin segments need the same count of non-empty '_' parts:
                    // against "yyyy_MM_dd", "2012_1_01" passes with 3 parts and "2012_10" fails.
                    if (dirOriginStrs[i].Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Length !=
                        dirTemplateStrs[i].Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Length) return false;
                    foreach (string s in dirOriginStrs[i].Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        try
                        {
                            // Only convertibility to int is tested, not range, so "2012_13_45"
                            // still matches.
                            Convert.ToInt32(s);
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (dirTemplateStrs[i] != dirOriginStrs[i]) return false;
                }
            }

            return true;
        }

        public static DateTime? DateTimeFromDirectoryName(string[] templates, string dirTemplate, string dirOrigin)
        {
            string[] dirTemplateStrs = dirTemplate.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            string[] dirOriginStrs = dirOrigin.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            List<string> templst = new List<string>();
            List<string> srclst = new List<string>();

            // The path is indexed by the pattern's positions, so it needs at least as many
            // segments. Segments equal in both, such as fixed names, are dropped.
            for (int i = 0; i < dirTemplateStrs.Length; i++)
            {
                if (!dirTemplateStrs[i].Equals(dirOriginStrs[i]))
                {
                    templst.Add(dirTemplateStrs[i]);
                    srclst.Add(dirOriginStrs[i]);
                }
            }

            List<string> templs = new List<string>();
            List<string> srcs = new List<string>();

            // Unlike the check, this split keeps empty parts. Pattern "data\\yyyy_MM_dd" with path
            // "data\\2012_10_20" gives yyyy, MM, dd and 2012, 10, 20.
            foreach (string str in templst)
                templs.AddRange(str.Split(new[] { '_' }));
            foreach (string str in srclst)
                srcs.AddRange(str.Split(new[] { '_' }));

            if (templs.Count != srcs.Count || templs.Count != 3) return null;

            int year = 0;
            int month = 0;
            int day = 0;

            for (int i = 0; i < 3; i++)
            {
                try
                {
                    // Any other part name is ignored, leaving its field at 0.
                    switch (templs[i])
                    {
                        case "yyyy":
                            year = int.Parse(srcs[i]);
                            break;
                        case "MM":
                            month = int.Parse(srcs[i]);
                            break;
                        case "dd":
                            day = int.Parse(srcs[i]);
                            break;
                    }

                }
                catch (FormatException)
                {
                    return null;
                }
            }

            // Out-of-range values, or a field left at 0, make the DateTime constructor throw
            // rather than return null; the example above gives 20 October 2012.
            return new DateTime(year, month, day);
        }
    }
}
