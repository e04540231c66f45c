/*
 * Reads one connection-line record: a "{" line, "Name=value" property lines, and a closing "}"
 * line. A line starting with "Branch" starts a nested record, which is read recursively from the
 * following lines and added to LSFLines, so each branch carries its own braces. Properties go
 * through SetProperty, which matches by name or, when the name is empty, by position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LogicEditor.Graph.LogicElements;
using System.Windows.Forms;

namespace LogicEditor.Classes
{
    internal class LSFLine
    {
        public int      NumberPoints = 0;
        public string   Points       = "";
        /// <summary>
        /// The endpoint fields use -1 for "no endpoint", both as the default and when the file
        /// leaves the value empty.
        /// </summary>
        public int      SrcBlock     = -1;
        public int      SrcPort      = -1;
        public int      DestBlock    = -1;
        public int      DestPort     = -1;

        public bool     Visible      = true;
        public int      Color;
        public int      BGColor;

        public int NumberOfBranches = 0;

        /// <summary>
        /// Holds the nested branch records that ReadLSFLine adds from "Branch" lines.
        /// </summary>
        public List<LSFLine> LSFLines = new List<LSFLine>();

        public static LSFLine ReadLSFLine(TextReader textReader)
        {
            LSFLine lsfline = new LSFLine();

            string s = textReader.ReadLine();


            // If the first line is not "{", it is consumed and the record keeps its defaults.
            if (s.Trim().Equals(StartObjectString))
            {
                int i = 0;
                s = textReader.ReadLine();

                while (!s.Trim().Equals(EndObjectString))
                {
                    // The length check keeps Substring(0, 6) from throwing on short lines. It
                    // tests the trimmed length, so indentation does not matter.
                    if (s.Trim().Length >= 6 && s.Trim().Substring(0, 6).Equals("Branch"))
                    {
                        // The recursive call consumes the branch's whole "{ ... }" block, and the
                        // loop then goes on with the next line after it.
                        lsfline.LSFLines.Add(ReadLSFLine(textReader));
                    }
                    else
                        SetProperty(ref lsfline, s, i);
                    s = textReader.ReadLine();
                    // Branch lines also advance i, so the positions of later unnamed lines count
                    // them.
                    i++;
                }

            }
            return lsfline;
        }

        public static void SetProperty(ref LSFLine lsfline, string value, int index)
        {
            string[] split = value.Trim().Split(new string[] { "=" }, StringSplitOptions.None);
            // Only the whole line is trimmed, so a space before '=' stays in the name, and the
            // name then fails to match.
            if (!split[0].Equals(string.Empty))
                index = GetIndexByName(split[0]);
            if (index < 0)
            {
                MessageBox.Show("Не удалось найти свойство " + split[0], "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // A positional index past the last name throws here, because only negative indexes are
            // caught above.
            string s = PropertyNames[index];
            switch (s)
            {
                case "NumberPoints":
                    lsfline.NumberPoints = Convert.ToInt32(split[1]);
                    break;
                case "Points":
                    lsfline.Points = split[1];
                    break;
                case "SrcBlock":
                    // An empty value maps back to -1, and any other value must parse as an
                    // integer.
                    lsfline.SrcBlock = split[1].Equals(string.Empty) ? -1 : Convert.ToInt32(split[1]);
                    break;
                case "SrcPort":
                    lsfline.SrcPort = split[1].Equals(string.Empty) ? -1 : Convert.ToInt32(split[1]);
                    break;
                case "DestBlock":
                    lsfline.DestBlock = split[1].Equals(string.Empty) ? -1 : Convert.ToInt32(split[1]);
                    break;
                case "DestPort":
                    lsfline.DestPort = split[1].Equals(string.Empty) ? -1 : Convert.ToInt32(split[1]);
                    break;
                case "Visible":
                    lsfline.Visible = Convert.ToBoolean(Convert.ToInt32(split[1]));
                    break;
                case "Color":
                    lsfline.Color = Convert.ToInt32(split[1]);
                    break;
                case "BGColor":
                    lsfline.BGColor = Convert.ToInt32(split[1]);
                    break;
                case "NumberOfBranches":
                    lsfline.NumberOfBranches = Convert.ToInt32(split[1]);
                    break;
            }
        }

        public static int GetIndexByName(string s)
        {
            for (int i = 0; i < PropertyNames.Length; i++)
                if (PropertyNames[i].Equals(s))
                    return i;
            return -1;
        }

        /// <summary>
        /// The positions of unnamed lines index into this list, so its order must match the file
        /// layout.
        /// </summary>
        public static string[] PropertyNames = {
                                            "NumberPoints",
                                            "Points",
                                            "SrcBlock",
                                            "SrcPort",
                                            "DestBlock",
                                            "DestPort",
                                            "Visible",
                                            "Color",
                                            "BGColor",
                                            "NumberOfBranches"
                                            };
        public static string LineNameString = "Line";
        public static string StartObjectString = "{";
        public static string EndObjectString = "}";
    }
}
