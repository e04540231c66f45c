/*
 * Builds a protection program text file from two XML INI configurations and a sectioned library of
 * protect code. The constructor loads both INI readers and parses the library into Protects, keyed
 * by section name. Generate then reads the protect list and writes an address table, followed by
 * each protect's library code in list order. Close drops the readers and empties Protects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Point = System.Drawing.Point;
using Size = System.Drawing.Size;


namespace LogicEditor.Classes
{
    class Logic8
    {
        #region Fields

        /// <summary>
        /// Address written for the first protect in the table; each later entry advances by the
        /// line count of the previous protect's library code.
        /// </summary>
        const int FirstAddress = 0x41;

        XmlINIReader CZGINIFile = null;
        XmlINIReader LZGINIFile = null;

        Dictionary<string, string> Protects = new Dictionary<string, string>();

        /// <summary>
        /// Codes found in a protect's RO type field.
        /// </summary>
        const int RONo = 1;
        const int FRONo = 2;
        const int TRONo = 3;
        const int ROFNo = 4;
        const int TROFNo = 5;

        /// <summary>
        /// Positions within a protect's value after splitting it at ';'.
        /// </summary>
        const int NameIndex = 0x00;
        const int ProtectTypeIndex = 0x0b;
        const int ProtectLibIndex = 0x0c;
        const int ROTypeIndex = 0x0d;
        const int BitNumberIndex = 0x15;
        const int IsTROIndex = 0x16;

        const string CZG_ProtectSection = "Zaschits";
        const string LZG_ProtectLibrarySection = "LibZa";
        const string ValueAttributeName = "value";
        const string SectionNameAttributeName = "name";
        const char ValuesSeparator = ';';

        const string ROName = "RO";
        const string TROName = "TRO";
        const string FROName = "FRO";
        #endregion

        #region
        public Logic8(string czg_filename, string lzg_filename, string library8_filename)
        {
            CZGINIFile = new XmlINIReader();
            CZGINIFile.LoadINIFile(czg_filename);

            LZGINIFile = new XmlINIReader();
            LZGINIFile.LoadINIFile(lzg_filename);

            LoadLogic8Library(library8_filename);
        }

        /// <summary>
        /// Each section starts at a line beginning with '[' and takes the text up to ']' as its
        /// name. The following lines up to the next '[' line form its body, skipping blank lines
        /// and lines starting with ';', and each kept line is stored with a trailing newline. Lines
        /// before the first section have an empty name and are dropped; a repeated name makes
        /// Dictionary.Add throw.
        /// </summary>
        private void LoadLogic8Library(string library8_filename)
        {
            using (TextReader tr = new StreamReader(library8_filename, Encoding.Default))
            {
                string str = tr.ReadLine();
                while (str != null)
                {
                    string name = "";
                    string text = "";
                    if (str.Length > 0 && str[0].Equals('['))
                        name = str.Split(']')[0].Remove(0, 1).Trim();

                    str = tr.ReadLine();
                    while (str != null && (str.Length == 0 || str[0] != '['))
                    {
                        if (!str.Trim().Equals(String.Empty) && str[0] != ';')
                            text += str + Environment.NewLine;
                        str = tr.ReadLine();
                    }
                    if (!name.Equals(String.Empty))
                        Protects.Add(name, text);
                }
                tr.Close();
            }
        }

        public void Save(string fileName)
        {
        }

        /// <summary>
        /// Counts non-empty lines; since library bodies hold no blank lines, this equals the number
        /// of stored lines.
        /// </summary>
        static int LineCount(string s)
        {
            string[] str = s.Split(new string[] { Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
            return str.Length;
        }

        /// <summary>
        /// Writes nothing and creates no file when the protect section is absent.
        /// </summary>
        public void Generate(string fileName)
        {
            var xn = CZGINIFile.GetSectionNode(CZG_ProtectSection);
            if (xn == null) return;
            var list = new List<string[]>();
            string ini = "";
            int protCount = 0;
            int line = 0;
            foreach (System.Xml.XmlNode node in xn.ChildNodes)
	        {
                ini = node.Attributes.GetNamedItem(ValueAttributeName).Value;
                list.Add(ini.Split(ValuesSeparator));
                if (Convert.ToInt32(list[list.Count - 1][ProtectTypeIndex].Trim()) == 1) protCount++;
	        }

            using (TextWriter tw = new StreamWriter(fileName, false, Encoding.Default))
            {
                // First pass writes one address entry per protect; a protect whose library code
                // has 12 lines moves the next address from 0x41 to 0x4D. A protect missing from
                // the library writes a message line and leaves the address unchanged.
                int address = FirstAddress;
                foreach (var s in list)
                {
                    string name = s[NameIndex].Trim();
                    tw.WriteLine(LogHelper.GetLogDataString(null, ref line, address, 4, 6, '0', '0', 16, null, false));

                    // Type field 0 picks RO1, TRO1 or FRO1 by the RO type code; other types take
                    // their library name as the first ';'-separated field of the LZG library value
                    // named by the protect's library field.
                    if (Convert.ToInt32(s[ProtectTypeIndex].Trim()) == 0)
                    {

                        switch (Convert.ToInt32(s[ROTypeIndex].Trim()))
                        {
                            case RONo:
                            case ROFNo:
                                name = ROName + "1";
                                break;
                            case TRONo:
                            case TROFNo:
                                name = TROName + "1";
                                break;
                            case FRONo:
                                name = FROName + "1";
                                break;
                        }
                    }
                    else
                        name = LZGINIFile.GetString(LZG_ProtectLibrarySection, s[ProtectLibIndex]).Split(ValuesSeparator)[0].Trim();

                    if (Protects.ContainsKey(name))
                        address += LineCount(Protects[name]);
                    else
                        tw.WriteLine("Protect " + name + " not found at library");
                }
                // Pads the table with zero entries up to 64 rows; with 64 or more protects no
                // padding is written.
                for (int i = 0; i < 64 - list.Count; i++)
                    tw.WriteLine(LogHelper.GetLogDataString(null, ref line, 0, 4, 6, '0', '0', 16, null, false));

                // Bit counters by RO type: RO, TRO and FRO protects each count up from 1, while
                // ROF and TROF protects each count down from 16.
                int ro = 1, rof = 1, frof = 1, rot = 16, rofe = 16;
                foreach (var s in list)
                {
                    string name = s[NameIndex].Trim();
                    if (Convert.ToInt32(s[ProtectTypeIndex].Trim()) == 0)
                    {
                        int bitn = 1;

                        switch (Convert.ToInt32(s[ROTypeIndex].Trim()))
                        {
                            case RONo:
                                name = ROName + "1";
                                bitn = ro++;
                                break;
                            case TRONo:
                                name = TROName + "1";
                                bitn = rof++;
                                break;
                            case FRONo:
                                name = FROName + "1";
                                bitn = frof++;
                                break;
                            case ROFNo:
                                name = ROName + "1";
                                bitn = rot--;
                                break;
                            case TROFNo:
                                name = TROName + "1";
                                bitn = rofe--;
                                break;
                        }
                        if (Protects.ContainsKey(name))
                        {
                            var parr = Protects[name].Split(new string[] { Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < parr.Length; i++)
                            {
                                // Every fourth library line (indexes 3, 7, ...) is replaced by the
                                // mask 2^(bitn-1), and any text between its first and second ';'
                                // is kept as a comment. The second RO protect gets 2 and the first
                                // ROF protect gets 32768.
                                if ((i + 1) % 4 == 0)
                                {
                                    string str = LogHelper.GetLogDataString(null, ref line, (int)Math.Round(Math.Pow(2, bitn - 1)), 4, 6, '0', '0', 16, null, false);
                                    if (parr[i].Contains(";"))
                                        parr[i] = str + " ;" + parr[i].Split(new string[] { ";" }, System.StringSplitOptions.None)[1];
                                    else
                                        parr[i] = str;
                                }
                                tw.WriteLine(parr[i]);
                            }
                        }
                        else
                            tw.WriteLine("Protect " + name + " not found at library");
                    }
                    else
                    {
                        name = LZGINIFile.GetString(LZG_ProtectLibrarySection, s[ProtectLibIndex]).Split(ValuesSeparator)[0].Trim();
                        if (Protects.ContainsKey(name))
                            tw.Write(Protects[name]);
                        else
                            tw.WriteLine("Protect " + name + " not found at library");
                    }
                }
                tw.Close();
            }
        }

        public void Close()
        {
            CZGINIFile = null;
            LZGINIFile = null;
            Protects.Clear(); 
        }
        #endregion
    }


}
