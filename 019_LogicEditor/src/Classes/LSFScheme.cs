/*
 * Groups the parsed parts of one scheme: its options and its text, block and line records, each
 * kept in a dictionary keyed by string, plus the marker strings that bound a subsystem body.
 */
using System.Collections.Generic;

namespace LogicEditor.Classes
{
    internal class LSFScheme
    {
        public int FixedWidth;
        public int FixedHeight;

        public LSFOptions LSFOption;

        public Dictionary<string, LSFText>  LSFTexts  = new Dictionary<string, LSFText>();
        public Dictionary<string, LSFBlock> LSFBlocks = new Dictionary<string, LSFBlock>();
        public Dictionary<string, LSFLine>  LSFLines  = new Dictionary<string, LSFLine>();


        public static string BodyOfSubsystemString = "Body of SubSystem";
        public static string EndOfSubsystemString = "End of SubSystem";
    }
}
