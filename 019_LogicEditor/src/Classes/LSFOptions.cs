/*
 * Holds the scheme-wide editor settings: grid, snapping, colours and the fonts for blocks,
 * connectors and texts. ReadOptions reads a fixed run of "Name=value" lines with no brace markers,
 * and passes each line to SetProperty with its position. SetProperty matches the name, or the
 * position when the name is empty, against PropertyNames. LSFBlock.SetProperty reads Version to
 * decide how unnamed block lines are shifted.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LogicEditor.Classes
{
    internal class LSFOptions
    {
        public string      Version            = "";
        public string      AddressBuffer1     = "";
        public string      AddressBuffer2     = "";
        public string      AddressBuffer3     = "";
        public string      AddressBuffer4     = "";
        public string      AddressBuffer5     = "";
        public string      AddressBuffer6     = "";
        public string      AddressBuffer7     = "";
        /// <summary>
        /// The integer settings default to -1, so the value stays -1 when a file has no line for
        /// it.
        /// </summary>
        public int         FixedSize          = -1;
        public int         FixedWidth         = -1;
        public int         FixedHeight        = -1;
        public int         SnapToGrid         = -1;
        public int         SnapInOut          = -1;
        public int         GridX              = -1;
        public int         GridY              = -1;
        public bool        DisplayGrid        = true;
        public bool        DisplayVerticalGrid;
        public bool        DisplayHorizGrid;
        public int         VerticalGrid       = -1;
        public int         HorizGrid          = -1;
        public bool        GridType;
        public int         InOutColorOne;
        public int         BGColor;
        public int         GridColor;
        public int         ElColor;
        public int         LineColor;
        public string      BlockFontName      = "Times New Roman";
        public int         BlockFontSize      = 10;
        public int         BlockFontColor;
        public string      BlockFontStyle     = "";
        public string      InOutFontName      = "Times New Roman";
        public int         InOutFontSize      = 8;
        public int         InOutFontColor;
        public string      InOutFontStyle     = "";
        public string      TextFontName       = "Times New Roman";
        public int         TextFontSize       = 10;
        public int         TextFontColor;
        public string      TextFontStyle      = "";

        /// <summary>
        /// Reads exactly OptionPropertyCount lines (38), with no start or end marker. Each line
        /// is matched by name. A line with an empty name falls back to its position in
        /// PropertyNames.
        /// </summary>
        public static LSFOptions ReadOptions(TextReader textReader)
        {
            LSFOptions lsfoptions = new LSFOptions();
            string s;
            // The loop reads and parses one line per name, so a positional file reaches the last
            // entry, TextFontStyle.
            for (int i = 0; i < OptionPropertyCount; i++)
            {
                // The reader must hold all the lines. A null from ReadLine at the end of the
                // stream throws at the Trim call in SetProperty. A named line still uses up one of
                // the slots, so the file can list the names in any order, but the count must
                // match.
                s = textReader.ReadLine();
                SetProperty(ref lsfoptions, s, i);
            }
            return lsfoptions;
        }

        public static void SetProperty(ref LSFOptions lsfoptions, string value, int index)
        {
            // Every line needs an '='. A blank line splits into a single empty part, so it falls
            // back to its position and then has no split[1].
            string[] split = value.Trim().Split(new string[]{ "=" },StringSplitOptions.None);
            if (!split[0].Equals(string.Empty))
                index = GetIndexByName(split[0]);
            // An unknown name shows a warning box and skips the line, and the loop still counts it
            // as read.
            if (index < 0)
            {
                MessageBox.Show("Не удалось найти свойство " + split[0], "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            string s = PropertyNames[index];
            switch (s)
            {
                case "Version":
                    lsfoptions.Version = split[1];
                    break;
                case "AddressBuffer1":
                    lsfoptions.AddressBuffer1 = split[1];
                    break;
                case "AddressBuffer2":
                    lsfoptions.AddressBuffer2 = split[1];
                    break;
                case "AddressBuffer3":
                    lsfoptions.AddressBuffer3 = split[1];
                    break;
                case "AddressBuffer4":
                    lsfoptions.AddressBuffer4 = split[1];
                    break;
                case "AddressBuffer5":
                    lsfoptions.AddressBuffer5 = split[1];
                    break;
                case "AddressBuffer6":
                    lsfoptions.AddressBuffer6 = split[1];
                    break;
                case "AddressBuffer7":
                    lsfoptions.AddressBuffer7 = split[1];
                    break;
                case "FixedSize":
                    lsfoptions.FixedSize = Convert.ToInt32(split[1]);
                    break;
                case "FixedWidth":
                    lsfoptions.FixedWidth = Convert.ToInt32(split[1]);
                    break;
                case "FixedHeight":
                    lsfoptions.FixedHeight = Convert.ToInt32(split[1]);
                    break;
                case "SnapToGrid":
                    lsfoptions.SnapToGrid = Convert.ToInt32(split[1]);
                    break;
                // The file key is matched exactly as spelled here and in PropertyNames. Changing
                // one spelling without the other drops the SnapInOut value.
                case "SnapInOout":
                    lsfoptions.SnapInOut = Convert.ToInt32(split[1]);
                    break;
                case "GridX":
                    lsfoptions.GridX = Convert.ToInt32(split[1]);
                    break;
                case "GridY":
                    lsfoptions.GridY = Convert.ToInt32(split[1]);
                    break;
                case "DisplayGrid":
                    // The flag is read as an integer first, and any nonzero value is true.
                    lsfoptions.DisplayGrid = Convert.ToBoolean(Convert.ToInt32(split[1]));
                    break;
                case "DisplayVerticalGrid":
                    lsfoptions.DisplayVerticalGrid = Convert.ToBoolean(Convert.ToInt32(split[1]));
                    break;
                case "DisplayHorizGrid":
                    lsfoptions.DisplayHorizGrid = Convert.ToBoolean(Convert.ToInt32(split[1]));
                    break;
                case "VerticalGrid":
                    lsfoptions.VerticalGrid = Convert.ToInt32(split[1]);
                    break;
                case "HorizGrid":
                    lsfoptions.HorizGrid = Convert.ToInt32(split[1]);
                    break;
                case "GridType":
                    lsfoptions.GridType = Convert.ToBoolean(Convert.ToInt32(split[1]));
                    break;
                case "InOutColorOne":
                    lsfoptions.InOutColorOne = Convert.ToInt32(split[1]);
                    break;
                case "BGColor":
                    lsfoptions.BGColor = Convert.ToInt32(split[1]);
                    break;
                case "GridColor":
                    lsfoptions.GridColor = Convert.ToInt32(split[1]);
                    break;
                case "ElColor":
                    lsfoptions.ElColor = Convert.ToInt32(split[1]);
                    break;
                case "LineColor":
                    lsfoptions.LineColor = Convert.ToInt32(split[1]);
                    break;
                case "BlockFontName":
                    lsfoptions.BlockFontName = split[1];
                    break;
                case "BlockFontSize":
                    lsfoptions.BlockFontSize = Convert.ToInt32(split[1]);
                    break;
                case "BlockFontColor":
                    lsfoptions.BlockFontColor = Convert.ToInt32(split[1]);
                    break;
                case "BlockFontStyle":
                    lsfoptions.BlockFontStyle = split[1];
                    break;
                case "InOutFontName":
                    lsfoptions.InOutFontName = split[1];
                    break;
                case "InOutFontSize":
                    lsfoptions.InOutFontSize = Convert.ToInt32(split[1]);
                    break;
                case "InOutFontColor":
                    lsfoptions.InOutFontColor = Convert.ToInt32(split[1]);
                    break;
                case "InOutFontStyle":
                    lsfoptions.InOutFontStyle = split[1];
                    break;
                case "TextFontName":
                    lsfoptions.TextFontName = split[1];
                    break;
                case "TextFontSize":
                    lsfoptions.TextFontSize = Convert.ToInt32(split[1]);
                    break;
                case "TextFontColor":
                    lsfoptions.TextFontColor = Convert.ToInt32(split[1]);
                    break;
                case "TextFontStyle":
                    lsfoptions.TextFontStyle = split[1];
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
        /// The order gives unnamed lines their meaning, and the list length must equal
        /// OptionPropertyCount.
        /// </summary>
        public static string[] PropertyNames = {
                "Version",
                "AddressBuffer1",
                "AddressBuffer2",
                "AddressBuffer3",
                "AddressBuffer4",
                "AddressBuffer5",
                "AddressBuffer6",
                "AddressBuffer7",
                "FixedSize",
                "FixedWidth",
                "FixedHeight",
                "SnapToGrid",          
                "SnapInOout",          
                "GridX",
                "GridY",               
                "DisplayGrid",         
                "DisplayVerticalGrid", 
                "DisplayHorizGrid",    
                "VerticalGrid",        
                "HorizGrid",           
                "GridType",            
                "InOutColorOne",       
                "BGColor",             
                "GridColor",           
                "ElColor",             
                "LineColor",           
                "BlockFontName",       
                "BlockFontSize",       
                "BlockFontColor",      
                "BlockFontStyle",      
                "InOutFontName",       
                "InOutFontSize",       
                "InOutFontColor",      
                "InOutFontStyle",      
                "TextFontName",        
                "TextFontSize",        
                "TextFontColor",       
                "TextFontStyle"
                                            };
        /// <summary>
        /// This count is kept apart from PropertyNames.Length. A larger count makes the 39th line
        /// index past the list, and a smaller one leaves option lines in the reader for whatever
        /// reads next.
        /// </summary>
        public static int OptionPropertyCount = 38;
    }
}
