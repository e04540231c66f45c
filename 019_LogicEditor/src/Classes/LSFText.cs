/*
 * Reads one text-label record: a "{" line, "Name=value" property lines, and a closing "}" line.
 * Each line goes to SetProperty, which matches by name or, when the name is empty, by the line's
 * position in PropertyNames. Unlike the block and line readers, this one splits each line at the
 * first '=' only, so values may contain '='.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LogicEditor.Classes
{
    internal class LSFText
    {
        public int Left       = 323;
        public int Top        = 63;
        public int Width      = 35;
        public int Height     = 15;
        /// <summary>
        /// Only Line0 is stored; CountLine is kept as a plain number.
        /// </summary>
        public int CountLine  = 1;
        public string Line0      = "";

        public bool Visible = true;
        public string FontName   = "Times New Roman";
        public int FontSize   = 10;
        public int FontColor;
        public string FontStyle  = "";
        public int BGColor;

        public static LSFText ReadText(TextReader textReader)
        {
            LSFText lsftext = new LSFText();
            
            string s = textReader.ReadLine();


            // If the first line is not "{", it is consumed and the label keeps its defaults.
            if (s.Trim().Equals(StartObjectString))
            {
                int i = 0;
                s = textReader.ReadLine();

                // The reader must reach a "}" line, because a null from ReadLine at the end of the
                // stream throws at Trim.
                while (!s.Trim().Equals(EndObjectString))
                {
                    SetProperty(ref lsftext, s, i);
                    s = textReader.ReadLine();
                    i++;
                }
                
            }
            return lsftext;
        }

        public static void SetProperty(ref LSFText lsftext, string value, int index)
        {
            // The split limit of 2 keeps the rest of the line whole. For example, "Line0=a=b"
            // stores "a=b". A line with no '=' has no split[1] and throws wherever that is read.
            string[] split = value.Trim().Split(new string[] { "=" }, 2, StringSplitOptions.None);
            if (!split[0].Equals(string.Empty))
                index = GetIndexByName(split[0]);
            // An unknown name shows a warning box and skips the line. A positional index past the
            // last name is not caught and throws at the lookup below.
            if (index < 0)
            {
                MessageBox.Show("Не удалось найти свойство " + split[0], "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            string s = PropertyNames[index];
            switch (s)
            {
                case "Left":
                    lsftext.Left = Convert.ToInt32(split[1]);
                    break;
                case "Top":
                    lsftext.Top = Convert.ToInt32(split[1]);
                    break;
                case "Width":
                    lsftext.Width = Convert.ToInt32(split[1]);
                    break;
                case "Height":
                    lsftext.Height = Convert.ToInt32(split[1]);
                    break;
                case "CountLine":
                    lsftext.CountLine = Convert.ToInt32(split[1]);
                    break;
                case "Line0":
                    lsftext.Line0 = split[1];
                    break;
                case "Visible":
                    lsftext.Visible = Convert.ToBoolean(Convert.ToInt32(split[1]));
                    break;
                case "FontName":
                    lsftext.FontName = split[1];
                    break;
                case "FontSize":
                    lsftext.FontSize = Convert.ToInt32(split[1]);
                    break;
                case "FontColor":
                    lsftext.FontColor = Convert.ToInt32(split[1]);
                    break;
                case "FontStyle":
                    lsftext.FontStyle = split[1];
                    break;
                case "BGColor":
                    lsftext.BGColor = Convert.ToInt32(split[1]);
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
        /// Unnamed lines are read in this order, so the positions in the file must follow it.
        /// </summary>
        public static string[] PropertyNames = {
            "Left",
            "Top",
            "Width",
            "Height",
            "CountLine",
            "Line0",
            "Visible",
            "FontName",
            "FontSize",
            "FontColor",
            "FontStyle",
            "BGColor"
            };

        public static string TextNameString = "Text";
        public static string StartObjectString = "{";
        public static string EndObjectString = "}";
    }
}
