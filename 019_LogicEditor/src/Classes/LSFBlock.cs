/*
 * Holds one block record of a scheme text format and reads it from a TextReader. ReadBlock expects
 * a "{" line and passes each following line to SetProperty until a "}" line. It then expands the
 * packed string fields, which are digit strings and ';'-separated lists, into per-connector
 * arrays. SetProperty finds the field by the name before '='. When the name is empty, it uses the
 * line's position instead, adjusted for the block Type read so far and the options Version.
 * GetConnector reaches the connectors of the LogicalElement held in container.
 */
using System;
using System.IO;
using LogicEditor.Graph.LogicElements;
using System.Windows.Forms;

namespace LogicEditor.Classes
{
    internal class LSFBlock
    {
        /// <summary>
        /// The default 60000 is in force until a Type line is read, and SetProperty uses Type to
        /// shift positional lines.
        /// </summary>
        public int      Type       = 60000;
        public string   Name       = "";
        public string   Assign     = "";
        public int      Left       = 50;
        public int      Top        = 330;
        public int      Width      = 191;
        public int      Height     = 161;
        public bool     DrawInOut  = true;
        public string   TextName   = "";
        public int      Input      = 1;
        public int      Output     = 8;
        public string   InputState = "";
        public string   OutputState = "";
        public string   InputDraw = "";
        public string   OutputDraw = "";
        public string   InputConditions = "";
        public string   OutputConditions = "";
        public string   InputNames = "";
        public string   OutputNames = "";

        public bool     Visible    = true;
        public string   FontName   = "Times New Roman";
        public int      FontSize   = 10;
        public int      FontColor;
        public string   FontStyle  = "";
        public int      Color;
        public int      InOutColorOne = 255;
        public int      BGColor = 16777215;

        /// <summary>
        /// The connector arrays stay null unless ReadBlock finds a non-empty source string for
        /// them.
        /// </summary>
        public string[]                  InConnectorLabels;
        public ConnectLineMode[]         InConnectorLineModes;
        public bool[]                    InConnectorConnecteds;
        public bool[]                     InConnectorVisibleLineConnect;

        public string DrawName = "";
        public string[]                 OutConnectorLabels;
        public ConnectLineMode[]        OutConnectorLineModes;
        public int[]                    OutConnectorBitNumbers;
        public string[]                 OutConnectorInOutNames;
        public bool[]                   OutConnectorConnecteds;
        public bool[]                   OutConnectorVisibleLineConnect;

        public LSFScheme                Subsystem;

        public string DrawOutName  = "";
        public int Offset;
        public string InVal = "";

        public string Binding = "";

        /// <summary>
        /// While this is null, GetConnector returns null.
        /// </summary>
        public LogicalElement container;

        /// <summary>
        /// Returns Inputs[inoutnumber] or Outputs[inoutnumber] of container, depending on connType.
        /// It returns null when there is no container or connType is neither In nor Out.
        /// </summary>
        public BlockConnector GetConnector(int inoutnumber, ConnectorType connType)
        {
            if (container != null)
                switch (connType)
                {
                    case ConnectorType.In:
                        return container.Inputs[inoutnumber];
                    case ConnectorType.Out:
                        return container.Outputs[inoutnumber];
                }
            return null;
        }

        public static LSFBlock ReadBlock(TextReader textReader, LSFOptions lsfOption)
        {
            LSFBlock lsfblock = new LSFBlock();

            // The reader must hold a whole block. ReadLine gives null at the end of the stream,
            // and the Trim call would then throw.
            string s = textReader.ReadLine();


            // If the first line is not "{", it is still consumed, no properties are read, and the
            // block keeps its defaults apart from the arrays built below.
            if (s.Trim().Equals(StartObjectString))
            {
                // i counts the property lines and is passed as the position fallback for lines
                // without a name.
                int i = 0;
                s = textReader.ReadLine();

                while (!s.Trim().Equals(EndObjectString))
                {
                    SetProperty(ref lsfblock, s, i, lsfOption);
                    s = textReader.ReadLine();
                    i++;
                }

            }
            // Each character becomes one line mode: '0' casts 1 to ConnectLineMode, and any other
            // character casts 0. For example, "010" gives 1, 0, 1.
            if (!lsfblock.InputConditions.Trim().Equals(string.Empty))
            {
                s = lsfblock.InputConditions.Trim();
                lsfblock.InConnectorLineModes = new ConnectLineMode[s.Length];
                for (int i = 0; i < s.Length; i++)
                    lsfblock.InConnectorLineModes[i] = (ConnectLineMode)(s[i] == '0' ? 1 : 0);
            }
            // Labels come from splitting on ';', so "a;b;" gives three labels, the last one empty.
            if (!lsfblock.InputNames.Trim().Equals(string.Empty))
            {
                s = lsfblock.InputNames.Trim();
                string[] split = s.Split(';');
                lsfblock.InConnectorLabels = new string[split.Length];
                for (int i = 0; i < split.Length; i++)
                    lsfblock.InConnectorLabels[i] = split[i];
            }
            // Any character other than '0' marks the input as connected.
            if (!lsfblock.InputDraw.Trim().Equals(string.Empty))
            {
                s = lsfblock.InputDraw.Trim();
                lsfblock.InConnectorConnecteds = new bool[s.Length];
                for (int i = 0; i < s.Length; i++)
                    lsfblock.InConnectorConnecteds[i] = s[i] != '0';
            }
            // InputState fills InConnectorVisibleLineConnect, one flag per character, where '0' is
            // false.
            if (!lsfblock.InputState.Trim().Equals(string.Empty))
            {
                s = lsfblock.InputState.Trim();
                lsfblock.InConnectorVisibleLineConnect = new bool[s.Length];
                for (int i = 0; i < s.Length; i++)
                    lsfblock.InConnectorVisibleLineConnect[i] = s[i] != '0';
            }
            if (!lsfblock.OutputConditions.Trim().Equals(string.Empty))
            {
                s = lsfblock.OutputConditions.Trim();
                lsfblock.OutConnectorLineModes = new ConnectLineMode[s.Length];
                for (int i = 0; i < s.Length; i++)
                    lsfblock.OutConnectorLineModes[i] = (ConnectLineMode)(s[i] == '0' ? 1 : 0);
            }
            if (!lsfblock.OutputNames.Trim().Equals(string.Empty))
            {
                s = lsfblock.OutputNames.Trim();
                string[] split = s.Split(';');
                lsfblock.OutConnectorLabels = new string[split.Length];
                for (int i = 0; i < split.Length; i++)
                    lsfblock.OutConnectorLabels[i] = split[i];
            }
            //BitNumber
            if (!lsfblock.Binding.Trim().Equals(string.Empty))
            {
                // Every part must be an integer. A trailing ';' leaves an empty part, which
                // Convert.ToInt32 rejects with a FormatException.
                s = lsfblock.Binding.Trim();
                string[] split = s.Split(';');
                lsfblock.OutConnectorBitNumbers = new int[split.Length];
                for (int i = 0; i < split.Length; i++)
                    lsfblock.OutConnectorBitNumbers[i] = Convert.ToInt32(split[i]);
            }
            //DrawOutName
            if (!lsfblock.DrawOutName.Trim().Equals(string.Empty))
            {
                s = lsfblock.DrawOutName.Trim();
                string[] split = s.Split(';');
                lsfblock.OutConnectorInOutNames = new string[split.Length];
                for (int i = 0; i < split.Length; i++)
                    lsfblock.OutConnectorInOutNames[i] = split[i];
            }
            //OutputDraw
            if (!lsfblock.OutputDraw.Trim().Equals(string.Empty))
            {
                s = lsfblock.OutputDraw.Trim();
                lsfblock.OutConnectorConnecteds = new bool[s.Length];
                for (int i = 0; i < s.Length; i++)
                    lsfblock.OutConnectorConnecteds[i] = s[i] != '0';
            }
            //OutputState
            if (!lsfblock.OutputState.Trim().Equals(string.Empty))
            {
                // OutputState fills OutConnectorVisibleLineConnect the same way InputState fills
                // the input flags.
                s = lsfblock.OutputState.Trim();
                lsfblock.OutConnectorVisibleLineConnect = new bool[s.Length];
                for (int i = 0; i < s.Length; i++)
                    lsfblock.OutConnectorVisibleLineConnect[i] = s[i] != '0';
            }
            return lsfblock;
        }


        /// <summary>
        /// The line is split on every '=', so split[1] is only the text between the first and
        /// second '='. A line with no '=' has no split[1] and throws wherever that is read.
        /// </summary>
        public static void SetProperty(ref LSFBlock lsfblock, string value, int index, LSFOptions lsfOption)
        {
            string[] split = value.Trim().Split(new string[] { "=" }, StringSplitOptions.None);

            int neworder = index;
            // For types other than 1010, 1011 and 60000, positions above 1 move up by one, which
            // skips "Assign". For example, type 5 at line index 2 maps to 3, which is "Left".
            if (lsfblock.Type != 1010 && lsfblock.Type != 1011 && lsfblock.Type != 60000 && neworder > 1)
                neworder++;
            // Types 1010 and 60000 get the same one-step shift only when options are given and
            // their Version is "0".
            if ((lsfblock.Type == 1010 || lsfblock.Type == 60000) && neworder > 1 && lsfOption != null && lsfOption.Version.Trim() == "0")
                neworder++;
            // For types 101 and 999, positions above 25 jump 3 further after the first shift. For
            // example, index 25 becomes 26 and then 29, which is "InVal", skipping BGColor,
            // DrawName and DrawOutName. Index 24 becomes 25, which is InOutColorOne.
            if ((lsfblock.Type == 101 || lsfblock.Type == 999) && neworder > 25)
                neworder += 3;

            // A named line ignores all the position adjustments above.
            if (!split[0].Trim().Equals(string.Empty))
                neworder = GetIndexByName(split[0].Trim());

            // Only a negative index is caught. An unknown name shows a warning box and skips the
            // line, while a positional index past the last name throws at the lookup below.
            if (neworder < 0)
            {
                MessageBox.Show("Не удалось найти свойство " + split[0], "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            string s = PropertyNames[neworder];
            switch (s)
            {
                case "Type":
                    lsfblock.Type = Convert.ToInt32(split[1]);
                    break;
                case "Name":
                    lsfblock.Name = split[1];
                    break;
                case "Assign":
                    lsfblock.Assign = split[1];
                    break;

                case "Left":
                    lsfblock.Left = Convert.ToInt32(split[1]);
                    break;
                case "Top":
                    lsfblock.Top = Convert.ToInt32(split[1]);
                    break;
                case "Width":
                    lsfblock.Width = Convert.ToInt32(split[1]);
                    break;
                case "Height":
                    lsfblock.Height = Convert.ToInt32(split[1]);
                    break;
                case "DrawInOut":
                    // The flag is read as an integer first, and any nonzero value is true.
                    lsfblock.DrawInOut = Convert.ToBoolean(Convert.ToInt32(split[1]));
                    break;
                case "TextName":
                    lsfblock.TextName = split[1];
                    break;
                case "Input":
                    lsfblock.Input = Convert.ToInt32(split[1]);
                    break;
                case "Output":
                    lsfblock.Output = Convert.ToInt32(split[1]);
                    break;


                case "InputState":
                    lsfblock.InputState = split[1];
                    break;
                case "OutputState":
                    lsfblock.OutputState = split[1];
                    break;
                case "InputDraw":
                    lsfblock.InputDraw = split[1];
                    break;
                case "OutputDraw":
                    lsfblock.OutputDraw = split[1];
                    break;
                case "InputConditions":
                    lsfblock.InputConditions = split[1];
                    break;
                case "OutputConditions":
                    lsfblock.OutputConditions = split[1];
                    break;
                case "InputNames":
                    lsfblock.InputNames = split[1];
                    break;
                case "OutputNames":
                    lsfblock.OutputNames = split[1];
                    break;
                
                case "Visible":
                    lsfblock.Visible = Convert.ToBoolean(Convert.ToInt32(split[1]));
                    break;
                case "FontName":
                    lsfblock.FontName = split[1];
                    break;
                case "FontSize":
                    lsfblock.FontSize = Convert.ToInt32(split[1]);
                    break;
                case "FontColor":
                    lsfblock.FontColor = Convert.ToInt32(split[1]);
                    break;
                case "FontStyle":
                    lsfblock.FontStyle = split[1];
                    break;
                case "Color":
                    lsfblock.Color = Convert.ToInt32(split[1]);
                    break;

                case "InOutColorOne":
                    lsfblock.InOutColorOne = Convert.ToInt32(split[1]);
                    break;
                case "BGColor":
                    lsfblock.BGColor = Convert.ToInt32(split[1]);
                    break;

                case "DrawName":
                    // The value parts are joined back together, and each empty part adds an '='.
                    // For example, "DrawName=a==b" splits into "a", "" and "b", which gives "a=b",
                    // while "DrawName=a=b" gives "ab". The text is appended to the existing
                    // DrawName.
                    for (int i = 1; i < split.Length; i++)
                    {
                        if (split[i].Equals(string.Empty))
                            lsfblock.DrawName = lsfblock.DrawName + "=";
                        else lsfblock.DrawName = lsfblock.DrawName + split[i];
                    }
                    break;
                case "DrawOutName":
                    lsfblock.DrawOutName = split[1];
                    break;
                case "InVal":
                    lsfblock.InVal = split[1];
                    break;
                case "Offset":
                    lsfblock.Offset = Convert.ToInt32(split[1]);
                    break;

                case "Binding":
                    lsfblock.Binding = split[1];
                    break;
            }
        }

        /// <summary>
        /// Searches linearly with an exact, case-sensitive match, and returns -1 when no name
        /// matches.
        /// </summary>
        public static int GetIndexByName(string s)
        {
            for (int i = 0; i < PropertyNames.Length; i++)
                if (PropertyNames[i].Equals(s))
                    return i;
            return -1;
        }

        /// <summary>
        /// The order of this list gives positional lines their meaning, and SetProperty's
        /// thresholds 1 and 25 depend on it. Reordering the list changes how unnamed lines are
        /// read.
        /// </summary>
        public static string[] PropertyNames = {
                "Type",
                "Name",
                "Assign",
                "Left",
                "Top",
                "Width",
                "Height",
                "DrawInOut",
                "TextName",
                "Input",
                "Output",
                "InputState",
                "OutputState",
                "InputDraw",
                "OutputDraw",
                "InputConditions",
                "OutputConditions",
                "InputNames",
                "OutputNames",
                "Visible",
                "FontName",
                "FontSize",
                "FontColor",
                "FontStyle",
                "Color",
                "InOutColorOne",
                "BGColor",
                "DrawName",
                "DrawOutName",
                "InVal",
                "Offset",
                "Binding"
                                            };


        public static string BlockNameString = "Block";
        /// <summary>
        /// Both markers are compared after trimming, so indentation around the braces is allowed.
        /// </summary>
        public static string StartObjectString = "{";
        public static string EndObjectString = "}";
    }
}
