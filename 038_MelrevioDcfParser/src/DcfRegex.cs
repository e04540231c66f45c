/*
 * Splits one comma-separated line into fields: DeTrash strips replacement markers and one leading
 * header character, Splitter cuts only at commas outside double quotes, each field loses one pair
 * of surrounding quotes, and short results are padded with empty strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melrevio.DcfParser
{
    public static class DcfRegex
    {
        static DcfRegex()
        {
            HeadExprRegex = new Regex(
                @"\[(?<name>(\w|\s)*)\][^\w^\[^\]]*[\r\n]*$");

            // The lookahead accepts a comma only when an even number of quotes follows it, so
            // commas inside quoted text stay in their field.
            Splitter = new Regex(@",(?=(?:[^""]*""[^""]*"")*(?![^""]*""))");
        }

        public static Regex HeadExprRegex { get; private set; }

        public static Regex Splitter { get; private set; }

        public static string ReplName
        {
            get { return @"[@,$]\((\{\[\d*\]\})*\)"; }
        }

        public static string HeaderStart
        {
            get { return "^[><@$]"; }
        }

        public static string[] Split(string s, int maxElemCount)
        {
            s = DeTrash(s);
            string[] elems = DcfRegex.Splitter.Split(s);
            
            for (int i = 0; i < elems.Length; i++)
            {
                elems[i] = Dequote(elems[i]);
            }

            // Only pads, never trims: three fields with maxElemCount 5 become five, the last two
            // empty; extra fields are kept.
            if (elems.Length < maxElemCount)
            {
                var add = new List<string>();
                for (int i = 0; i < maxElemCount - elems.Length; i++)
                    add.Add(string.Empty);

                var elsList = elems.ToList();
                elsList.AddRange(add);
                return elsList.ToArray();
            }

            return elems;
        }

        public static string DeTrash(string s)
        {
            s = Regex.Replace(s, ReplName, string.Empty);
            s = Regex.Replace(s, HeaderStart, string.Empty);

            return s;
        }

        private static string Dequote(string s)
        {
            // A lone quote character is returned unchanged; otherwise Substring(1, -1) would
            // throw.
            if (s.Length < 2) return s;

            if (s[0] == '\"' && s[s.Length - 1] == '\"')
                return s.Substring(1, s.Length - 2);

            return s;
        }
    }
}
